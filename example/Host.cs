using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    // The console host: registers the scenes, runs the frame loop and carries out one typed command a line.
    public class Host
    {
        readonly TextWriter output;
        bool quit, ended;

        public Host(TextWriter output)
        {
            this.output = output;
            Engine.Output = line => output.WriteLine(line);
            Scenes.Register();
        }

        public void Start(string scene)
        {
            if (!Engine.HasScene(scene)) { output.WriteLine("error: no scene " + scene); quit = true; return; }
            Engine.LoadScene(scene);
            Engine.Step();
        }

        public void Run(TextReader input)
        {
            string line;
            while (!quit && !Engine.QuitRequested && (line = input.ReadLine()) != null) Execute(line);
            End();
        }

        // The program ends (quit, end of input or Application.Quit): its objects are destroyed once.
        void End()
        {
            if (ended) return;
            ended = true;
            Engine.Shutdown();
        }

        // Carries out one command and returns what it printed.
        public string Execute(string line)
        {
            var before = new StringWriter();
            var previous = Engine.Output;
            Engine.Output = l => { output.WriteLine(l); before.WriteLine(l); };
            try { Command(line.Trim()); }
            catch (Exception e) { Engine.Write("error: " + e.Message); }
            finally { Engine.Output = previous; }
            return before.ToString();
        }

        public bool Ended => quit || Engine.QuitRequested;

        static string F(float v) => (Math.Abs(v) < 0.005f ? 0f : v).ToString("0.##", CultureInfo.InvariantCulture);
        static string V(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";

        void Frames(int n)
        {
            for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step();
        }

        void Command(string line)
        {
            if (line == "" || line.StartsWith("#")) return;
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string verb = parts[0], arg = parts.Length > 1 ? parts[1] : null;
            switch (verb)
            {
                case "quit": quit = true; End(); break;
                case "wait": Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60)); break;
                case "key": Input.SetKey(Key(arg), true); Frames(1); Input.SetKey(Key(arg), false); Frames(1); break;
                case "hold": Input.SetKey(Key(arg), true); Frames(1); break;
                case "release": Input.SetKey(Key(arg), false); Frames(1); break;
                case "axis": Input.SetAxis(string.Join(" ", parts.Skip(1).Take(parts.Length - 2)), float.Parse(parts.Last(), CultureInfo.InvariantCulture)); break;
                case "click": Click(Find(arg)); Frames(1); break;
                case "set": Set(Find(arg), parts[2]); Frames(1); break;
                case "call": Call(Find(arg), parts[2], parts.Length > 3 ? string.Join(" ", parts.Skip(3)) : null); Frames(1); break;
                case "scene": Engine.LoadScene(arg); Frames(1); break;
                case "show": Show(arg); break;
                default: Engine.Write("error: unknown command " + verb); break;
            }
        }

        static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

        static GameObject Find(string name)
        {
            var go = Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && Engine.PathMatches(g, name));
            if (go == null) throw new Exception("no active object " + name);
            return go;
        }

        static void Click(GameObject go)
        {
            var data = new PointerEventData(EventSystem.current);
            foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
            var button = go.GetComponent<Button>();
            if (button != null && button.interactable && button.enabled) button.onClick.Invoke();
        }

        static void Set(GameObject go, string value)
        {
            float v = float.Parse(value, CultureInfo.InvariantCulture);
            if (go.GetComponent<Slider>() is Slider s) s.value = v;
            else if (go.GetComponent<Dropdown>() is Dropdown d) d.value = (int)v;
            else if (go.GetComponent<UISlider>() is UISlider u) u.value = v;
            else throw new Exception(go.name + " has no slider or dropdown");
        }

        static void Call(GameObject go, string target, string arg)
        {
            var dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
            var words = arg?.Split(' ') ?? new string[0];
            UnityEngine.Object component = typeName == "GameObject" ? go : go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName)
                ?? throw new Exception(go.name + " has no " + typeName);
            var m = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1))
                ?? component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1)
                ?? component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == words.Length)
                ?? throw new Exception(typeName + " has no public " + method);
            var ps = m.GetParameters();
            object[] args = ps.Length == 1 ? new[] { Convert(arg, ps[0].ParameterType) } : ps.Select((p, i) => Convert(words[i], p.ParameterType)).ToArray();
            try { var r = m.Invoke(component, args); if (r != null) Engine.Write("returned " + (r is UnityEngine.Object o ? o.name : r)); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException, component, method); }
        }

        static object Convert(string arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsEnum) return Enum.Parse(type, arg, true);
            if (typeof(Component).IsAssignableFrom(type)) return Find(arg).GetComponent(type);
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        void Show(string name)
        {
            Engine.Write("scene " + Engine.SceneName + " timeScale " + F(Time.timeScale) + " cursor " + (Cursor.visible ? "free" : "locked")
                + (RenderSettings.fog ? " fog " + F(RenderSettings.fogDensity) : ""));
            var roots = name == null
                ? Engine.Objects.Where(g => g.activeInHierarchy && g.transform.parent == null).ToList()
                : new List<GameObject> { Find(name) };
            foreach (var root in roots) ShowTree(root.transform, 0);
            if (name == null) foreach (var label in GUI.Labels) Engine.Write("gui \"" + label + "\"");
        }

        void ShowTree(Transform t, int depth)
        {
            if (!t.gameObject.activeInHierarchy) return;
            Engine.Write(new string(' ', depth * 2) + t.name + Describe(t.gameObject));
            foreach (Transform child in t) ShowTree(child, depth + 1);
        }

        static string Describe(GameObject go)
        {
            var d = new StringBuilder();
            void Add(string s) => d.Append("  " + s);
            var t = go.transform;
            if (t is RectTransform rt)
            {
                if (rt.anchoredPosition != Vector2.zero) Add("pos " + V(rt.anchoredPosition));
            }
            else Add("pos " + V(t.position));
            if (t.localRotation != Quaternion.identity) Add("rot " + V(t.localEulerAngles));
            if (t.localScale != Vector3.one) Add("scale " + V(t.localScale));
            foreach (var c in go.GetComponents<Component>())
            {
                string off = c is Behaviour b && !b.enabled ? " (off)" : "";
                switch (c)
                {
                    case Text x: Add("text \"" + x.text.Replace("\n", "\\n") + "\"" + off); break;
                    case Image x: Add("image " + (x.sprite ? x.sprite.name : "none") + (x.fillAmount < 1f ? " fill " + F(x.fillAmount) : "")
                        + (x.color != Color.white ? " color (" + F(x.color.r) + ", " + F(x.color.g) + ", " + F(x.color.b) + ", " + F(x.color.a) + ")" : "") + off); break;
                    case AspectRatioFitter x: Add("aspect " + F(x.aspectRatio)); break;
                    case UIWidget x: Add("anchors bottom " + x.bottomAnchor.absolute + " top " + x.topAnchor.absolute); break;
                    case CanvasGroup x: Add("alpha " + F(x.alpha)); break;
                    case Slider x: Add("value " + F(x.value)); break;
                    case Dropdown x: Add("value " + x.value + (x.value < x.options.Count ? " \"" + x.options[x.value].text + "\"" : "")); break;
                    case UISlider x: Add("value " + F(x.value)); break;
                    case Button x: Add(x.interactable ? "button" : "button (not interactable)"); break;
                    case Camera x: Add("camera fov " + F(x.fieldOfView) + " far " + F(x.farClipPlane) + off); break;
                    case UnityEngine.PostProcessing.PostProcessingBehaviour x: Add("post " + (x.profile == null ? "none" : x.profile.name + (x.profile.ambientOcclusion.enabled ? " ao" : "") + (x.profile.depthOfField.enabled ? " dof" : "") + (x.profile.motionBlur.enabled ? " blur" : ""))); break;
                    case Light x: Add("light " + F(x.intensity) + off); break;
                    case VolumeControll x: Add("mixer" + string.Concat(MixerFloats.Select(n => x.Mixer.GetFloat(n, out var v) ? " " + n + " " + F(v) : ""))); break;
                    case Animator x: Add("anim " + State(x) + string.Concat(x.parameters.Select(p => " " + p.name + " " + (p.type == AnimatorControllerParameterType.Float
                        ? F(x.GetFloat(p.name)) : x.GetBool(p.name) ? "true" : "false"))) + off); break;
                    case bl_Hud x: Add("hud " + (x.HudInfo.m_Hide ? "hidden" : "shown") + (x.HudInfo.m_Icon ? " icon " + x.HudInfo.m_Icon.name : "")); break;
                    case AudioSource x: if (x.isPlaying) Add("playing " + x.clip.name + " volume " + F(x.volume)); break;
                }
            }
            return d.ToString();
        }

        static readonly string[] MixerFloats = { "SoundValue", "WeaponValue", "MusicValue", "PitchSound", "PitchWeapon", "PitchForest", "ActionValue" };

        static string State(Animator a)
        {
            var clips = a.runtimeAnimatorController?.animationClips ?? new AnimationClip[0];
            var info = a.GetCurrentAnimatorStateInfo(0);
            return clips.Select(c => c.name).FirstOrDefault(info.IsName) ?? "none";
        }
    }
}
