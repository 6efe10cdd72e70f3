// Stand-in for the Unity engine's static services: Time, Random, Input, Debug, Application, Screen, QualitySettings, RenderSettings, Cursor, PlayerPrefs, JsonUtility, SceneManager and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_Delta, s_UnscaledDelta, s_TimeScale = 1f;
        internal static bool s_InFixed;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static float time => s_Time;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_Delta;
        public static float unscaledDeltaTime => s_UnscaledDelta;
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = Math.Max(0f, value); }

        internal static void Advance(float frame)
        {
            frameCount++;
            s_UnscaledDelta = frame;
            s_Delta = frame * s_TimeScale;
            s_Time += s_Delta;
        }
    }

    public static class Random
    {
        static uint s_State = 2463534242u;
        public static void InitState(int seed) { s_State = (uint)seed ^ 2463534242u; if (s_State == 0) s_State = 1; }
        static uint Next() { s_State ^= s_State << 13; s_State ^= s_State >> 17; s_State ^= s_State << 5; return s_State; }
        public static float value => Next() / (float)uint.MaxValue;
        public static float Range(float min, float max) => min + value * (max - min);
        public static int Range(int min, int max) => max <= min ? min : min + (int)(Next() % (uint)(max - min));
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    // Key and axis state comes from the host; edges (down/up) are seen for one frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static void SetKey(KeyCode key, bool down) { if (down) s_Held.Add(key); else s_Held.Remove(key); }
        public static void SetAxis(string name, float value) => s_Axes[name] = value;

        internal static void BeginFrame()
        {
            s_Down = new HashSet<KeyCode>(s_Held.Except(s_Prev));
            s_Up = new HashSet<KeyCode>(s_Prev.Except(s_Held));
        }
        internal static void EndFrame()
        {
            s_Prev.Clear();
            s_Prev.UnionWith(s_Held);
            s_Down.Clear();
            s_Up.Clear();
        }

        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool anyKeyDown => s_Down.Count > 0;
        /// <summary>
        /// Values come back as the host set them, and GetAxisRaw gives the same, whereas Unity's
        /// GetAxis eases keyboard axes toward their target over several frames.
        /// </summary>
        public static float GetAxis(string name) => s_Axes.TryGetValue(name, out var v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
    }

    public static class Debug
    {
        /// <summary>
        /// Always true in this stub; in Unity it is true only in the Editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => Engine.Write("log: " + message);
        public static void Log(object message, Object context) => Log(message);
        /// <summary>
        /// Warnings and errors come out as the same "log: " line as Log in this stub, with no mark
        /// of severity, unlike Unity, which logs each at its own level.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
        public static void LogWarning(object message, Object context) => Log(message);
        public static void LogError(object message) => Log(message);
        public static void LogError(object message, Object context) => Log(message);
        /// <summary>
        /// Empty in this stub, as is DrawRay; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        /// <summary>
        /// Fixed in this stub, together with platform below, so callers always see a Linux desktop
        /// player outside the Editor, whatever the host.
        /// </summary>
        public static bool isEditor => false;
        public static bool isMobilePlatform => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName => Engine.SceneName;
        /// <summary>
        /// Only sets Engine.QuitRequested in this stub; Unity closes the player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    // The resolution set is kept in the prefs, as the player keeps it, and taken up at the next start.
    public static class Screen
    {
        public static int width = PlayerPrefs.GetInt("Screenmanager Resolution Width", 1920);
        public static int height = PlayerPrefs.GetInt("Screenmanager Resolution Height", 1080);
        public static bool fullScreen = true;
        /// <summary>
        /// A fixed list of three modes in this stub, whereas Unity lists the modes the display
        /// supports.
        /// </summary>
        public static Resolution[] resolutions = {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static void SetResolution(int w, int h, bool full)
        {
            width = w; height = h; fullScreen = full;
            PlayerPrefs.SetInt("Screenmanager Resolution Width", w);
            PlayerPrefs.SetInt("Screenmanager Resolution Height", h);
        }
    }

    public enum ShadowQuality { Disable, HardOnly, All }
    public enum ShadowResolution { Low, Medium, High, VeryHigh }

    public static class QualitySettings
    {
        public static int masterTextureLimit, vSyncCount, antiAliasing;
        public static ShadowQuality shadows;
        public static ShadowResolution shadowResolution;
        // The quality levels' own presets belong to the renderer, which this stand-in has none of.
        public static void SetQualityLevel(int index) { }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogDensity;
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    // Kept in a JSON file; PLAYERPREFS_FILE names it (default: playerprefs.json in the working folder).
    public static class PlayerPrefs
    {
        static JObject s_Data;
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != "" ? p : "playerprefs.json";

        static JObject Data
        {
            get
            {
                if (s_Data == null)
                {
                    s_Data = new JObject();
                    if (File.Exists(FilePath))
                    {
                        var text = File.ReadAllText(FilePath);
                        if (text.Trim() != "") s_Data = JsonConvert.DeserializeObject<JObject>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                    }
                }
                return s_Data;
            }
        }

        /// <summary>
        /// Every set and DeleteKey writes the whole file at once in this stub, whereas Unity keeps
        /// changes in memory until PlayerPrefs.Save or a normal quit.
        /// </summary>
        static void Set(string key, JToken value) { Data[key] = value; Save(); }
        public static void Save() => File.WriteAllText(FilePath, Data.ToString(Formatting.Indented));

        public static int GetInt(string key, int defaultValue = 0) =>
            Data[key] is JValue v && (v.Type == JTokenType.Integer || v.Type == JTokenType.Float) ? v.Value<int>() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Data[key] is JValue v && (v.Type == JTokenType.Integer || v.Type == JTokenType.Float) ? v.Value<float>() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Data[key] is JValue v && v.Type == JTokenType.String ? v.Value<string>() : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Data[key] != null;
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
    }

    // Writes public and [SerializeField] fields, as the engine's serializer does, through Newtonsoft.Json.
    public static class JsonUtility
    {
        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var list = new List<MemberInfo>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    list.InsertRange(0, t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(Cloner.IsSerialized));
                return list;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, s_Settings);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
        public RequireComponent(Type t0, Type t1, Type t2) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Loads text assets from the Resources folder beside the program.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Any type other than TextAsset gives null in this stub, and text comes only from a
            // .txt file under Resources beside the program, whereas Unity loads any asset type
            // built into Resources.
            if (typeof(T) != typeof(TextAsset)) return null;
            var file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return System.IO.File.Exists(file) ? (T)(Object)new TextAsset { m_Name = path, text = System.IO.File.ReadAllText(file) } : null;
        }
    }
}
