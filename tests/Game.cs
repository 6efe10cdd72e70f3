using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // One run of the program: the example's host in a fresh world of its own (its own load context)
    // with its own prefs file, driven by the console's commands.
    public sealed class Game : IDisposable
    {
        class World : AssemblyLoadContext
        {
            static readonly string[] Own = { "example", "Assembly-CSharp", "UnityEngine" };
            public World() : base(isCollectible: true) { }
            protected override Assembly Load(AssemblyName name) =>
                Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
        }

        readonly World world = new World();
        readonly object host;
        readonly MethodInfo execute;
        readonly StringWriter log = new StringWriter();
        readonly bool ownsPrefs;
        public readonly string PrefsFile;

        public Game(string scene = "MainMenu", string prefs = null, string prefsFile = null)
        {
            ownsPrefs = prefsFile == null;
            PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "hunt-test-" + Guid.NewGuid().ToString("N") + ".json");
            if (prefs != null) File.WriteAllText(PrefsFile, prefs);
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
            var type = world.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "example.dll")).GetType("Example.Host");
            host = Activator.CreateInstance(type, log);
            type.GetMethod("Start").Invoke(host, new object[] { scene });
            execute = type.GetMethod("Execute");
            StartOutput = log.ToString();
        }

        public string StartOutput { get; }

        // Runs commands one a line and returns what they printed.
        public string Do(string commands) =>
            string.Concat(commands.Split('\n').Select(c => (string)execute.Invoke(host, new object[] { c })));

        // Calls a static method of the game's code in this world, as another script would.
        public object Static(string type, string method, params object[] args) =>
            world.Assemblies.First(a => a.GetName().Name == "Assembly-CSharp").GetType(type).GetMethod(method).Invoke(null, args);

        public string Prefs => File.Exists(PrefsFile) ? File.ReadAllText(PrefsFile) : "";

        // The program started again on the same prefs file.
        public Game Restart(string scene = "MainMenu") => new Game(scene, null, PrefsFile);

        public void Dispose()
        {
            if (ownsPrefs) File.Delete(PrefsFile);
            world.Unload();
        }
    }
}
