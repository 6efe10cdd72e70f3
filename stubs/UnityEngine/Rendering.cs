// Stand-in for the Unity engine's camera, lights, renderers, textures, sprites and the Animator with its clips and clip events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps camera projection math, renderer, texture and sprite data, and a single-layer Animator
    /// that plays the controller's clips by name and fires clip events as its time advances each
    /// frame. Also holds a NavMeshAgent that moves straight at full speed.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
        public float depth;

        public static Camera main =>
            Engine.AllComponents<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        float Aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

        public Ray ViewportPointToRay(Vector3 v)
        {
            var local = new Vector3((v.x * 2f - 1f) * TanHalf * Aspect, (v.y * 2f - 1f) * TanHalf, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = local.z == 0f ? 1E-6f : local.z;
            float x = (local.x / (z * TanHalf * Aspect) * 0.5f + 0.5f) * Screen.width;
            float y = (local.y / (z * TanHalf) * 0.5f + 0.5f) * Screen.height;
            return new Vector3(x, y, local.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public float range = 10f;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { m_Name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
        /// <summary>
        /// The getter returns the shared first material, while Unity's renderer.material makes and
        /// returns an instance for this renderer.
        /// </summary>
        public Material material { get => materials.FirstOrDefault(); set => materials = new[] { value }; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, m_Name = texture != null ? texture.name : "" };
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    // A clip's length, looping and events; the host makes silent ones.
    public class AnimationClip : Object
    {
        public float length = 1f;
        public bool isLooping;
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public AnimationEvent[] events => m_Events.ToArray();
        public void AddEvent(AnimationEvent evt) => m_Events.Add(evt);
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool loop { get; internal set; }
        public bool IsName(string name) => m_Name == name;
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public class AnimatorControllerParameter { public string name; public AnimatorControllerParameterType type; }

    // States are the controller's clips by name; the first is the default state.
    public class Animator : Behaviour, IFrameUpdate
    {
        RuntimeAnimatorController m_Controller;
        AnimationClip m_State;
        float m_Time;
        public float speed = 1f;
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set { m_Controller = value; m_State = value?.animationClips.FirstOrDefault(); m_Time = 0f; }
        }

        AnimationClip Find(string name) => m_Controller?.animationClips.FirstOrDefault(c => c.name == name);

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            var clip = Find(stateName);
            // An unknown state is skipped silently, while Unity logs a warning.
            if (clip == null) return;
            if (clip != m_State) { m_State = clip; m_Time = 0f; }
            if (!float.IsNegativeInfinity(normalizedTime)) m_Time = normalizedTime * clip.length;
        }
        /// <summary>
        /// The transition duration is ignored and the state switches at once, unlike Unity, which
        /// blends.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float transitionDuration, int layer) => Play(stateName, layer);
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) => Play(stateName, layer, normalizedTime);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => m_State == null ? new AnimatorStateInfo() :
            new AnimatorStateInfo { m_Name = m_State.name, length = m_State.length, loop = m_State.isLooping, normalizedTime = m_State.length > 0 ? m_Time / m_State.length : 0f };

        public void SetFloat(string name, float value) => m_Params[name] = value;
        public float GetFloat(string name) => m_Params.TryGetValue(name, out var v) && v is float f ? f : 0f;
        // A state named like a bool is entered when the bool is set true (an Any State transition on it).
        public void SetBool(string name, bool value) { m_Params[name] = value; if (value) Play(name); }
        public bool GetBool(string name) => m_Params.TryGetValue(name, out var v) && v is bool b && b;
        /// <summary>
        /// The trigger stays true here, since no transition consumes it as Unity's does.
        /// </summary>
        public void SetTrigger(string name) => m_Params[name] = true;
        // The parameters set so far.
        public AnimatorControllerParameter[] parameters => m_Params.Select(p => new AnimatorControllerParameter { name = p.Key,
            type = p.Value is float ? AnimatorControllerParameterType.Float : p.Value is int ? AnimatorControllerParameterType.Int : AnimatorControllerParameterType.Bool }).ToArray();

        // Advances the state; each clip event passed is sent to the scripts on this object, once a loop.
        void IFrameUpdate.FrameUpdate()
        {
            if (m_State == null || m_State.length <= 0f) return;
            float from = m_Time, to = m_Time + Time.deltaTime * speed;
            m_Time = to;
            var clip = m_State;
            foreach (var e in clip.events)
            {
                if (clip.isLooping)
                {
                    for (float k = (float)Math.Floor(from / clip.length); k * clip.length + e.time <= to; k++)
                        if (k * clip.length + e.time > from) SendMessage(e.functionName);
                }
                else if (e.time > from && e.time <= to) SendMessage(e.functionName);
                if (m_State != clip) break;
            }
        }
    }
}

namespace UnityEngine.AI
{
    // Walks its transform straight toward the destination at speed, on the flat navmesh at its own height.
    public class NavMeshAgent : Behaviour, IFrameUpdate
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool updateRotation = true;
        public bool isStopped;
        bool m_HasPath;
        Vector3 m_Destination;

        public Vector3 destination { get => m_Destination; set => SetDestination(value); }
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            m_Destination = new Vector3(target.x, transform.position.y, target.z);
            m_HasPath = true;
            return true;
        }
        public float remainingDistance => m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f;
        public Vector3 steeringTarget => m_HasPath ? m_Destination : transform.position;
        public Vector3 desiredVelocity =>
            m_HasPath && !isStopped && remainingDistance > Math.Max(stoppingDistance, 1E-3f) ? (m_Destination - transform.position).normalized * speed : Vector3.zero;
        public Vector3 velocity { get; private set; }

        /// <summary>
        /// The agent moves at full speed at once and turns to face the motion at once, where Unity
        /// uses acceleration and angularSpeed.
        /// </summary>
        void IFrameUpdate.FrameUpdate()
        {
            velocity = desiredVelocity;
            if (velocity == Vector3.zero) return;
            var t = transform;
            var step = Vector3.MoveTowards(t.position, m_Destination, speed * Time.deltaTime);
            var flat = new Vector3(velocity.x, 0, velocity.z);
            if (updateRotation && flat.sqrMagnitude > 1E-6f) t.rotation = Quaternion.LookRotation(flat);
            t.position = step;
        }
    }
}
