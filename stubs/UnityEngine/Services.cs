// Stand-in for the Unity engine's services: Time (a simulated clock), Application, Debug, PlayerPrefs
// (saved to a file under persistentDataPath), Screen, Input and the scene manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance()
        {
            deltaTime = UnityHost.FrameTime * timeScale;
            time += deltaTime;
            // Real time here grows by one FrameTime per step whatever the wall clock does, whereas
            // Unity's realtimeSinceStartup follows the real clock.
            realtimeSinceStartup += UnityHost.FrameTime;
        }

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = 0;
            timeScale = 1f;
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        /// <summary>
        /// This stub always reports Android, whereas Unity reports the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isLoadingLevel => Engine.pendingLoad.HasValue;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        public static void OpenURL(string url)
        {
            // This stub only records and prints the URL, whereas Unity hands it to the system to
            // open.
            UnityHost.openedUrls.Add(url);
            UnityHost.Print("[url] " + url);
        }

        public static void Quit()
        {
            // This stub only sets a flag for the host to read, whereas Unity's Quit closes the
            // player (and is ignored in the editor).
            UnityHost.QuitRequested = true;
            UnityHost.Print("[quit]");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => UnityHost.Print(Text(message));
        /// <summary>
        /// The context object is ignored here, whereas in Unity it lets the editor highlight that
        /// object from the console entry.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => UnityHost.Print("Warning: " + Text(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message)
        {
            UnityHost.errors.Add(Text(message));
            UnityHost.Print("Error: " + Text(message));
        }
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        /// <summary>
        /// This stub prints a marker instead of pausing the editor as Unity does.
        /// </summary>
        public static void Break() => UnityHost.Print("[Debug.Break]");
        /// <summary>
        /// The DrawRay and DrawLine overloads draw nothing in this stub, whereas Unity draws the
        /// ray or line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? string.Empty;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, string.Empty);
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            var rows = values.ToDictionary(p => p.Key, p => (p.Value is int ? "i:" : p.Value is float ? "f:" : "s:") + Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture));
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(rows));
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (var row in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)))
            {
                string v = row.Value.Substring(2);
                values[row.Key] = row.Value[0] == 'i' ? int.Parse(v) : row.Value[0] == 'f' ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
            }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        /// <summary>
        /// The fullscreen argument is ignored here, unlike Unity, which switches the window mode
        /// with it.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        internal static void Press(KeyCode key) => down.Add(key);
        internal static void EndFrame() => down.Clear();
    }

    // The host side of the stand-in: what Unity's player does around the scripts. The example and
    // the tests use it to set up scenes, advance the simulated clock and read what the game did.
    public static class UnityHost
    {
        public static float FrameTime = 0.02f;
        public static bool QuitRequested;
        public static bool Echo = true;
        public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        public static string[] BuildList = new string[0];
        internal static readonly List<string> log = new List<string>(), errors = new List<string>(), openedUrls = new List<string>(), loadedScenes = new List<string>();
        public static IReadOnlyList<string> Log => log;
        public static IReadOnlyList<string> Errors => errors;
        public static IReadOnlyList<string> OpenedUrls => openedUrls;
        public static IReadOnlyList<string> LoadedScenes => loadedScenes;
        public static event Action Resetting;

        // A fresh engine: no objects, clock at zero, prefs read again from persistentDataPath
        // (a new empty folder when none is given).
        public static void Reset(string persistentDataPath = null)
        {
            Engine.Reset();
            Time.Reset();
            log.Clear(); errors.Clear(); openedUrls.Clear(); loadedScenes.Clear();
            SceneBuilders.Clear();
            BuildList = new string[0];
            QuitRequested = false;
            Screen.SetResolution(1024, 768, true);
            AudioListener.volume = 1f;
            SceneManagement.SceneManager.Reset();
            WWW.ClearRedirects();
            Application.persistentDataPath = persistentDataPath ?? Directory.CreateTempSubdirectory("game-").FullName;
            PlayerPrefs.Load();
            Resetting?.Invoke();
        }

        // The game quits (prefs are saved, as Unity does on quit) and starts again on the same device.
        public static void Restart()
        {
            PlayerPrefs.Save();
            string path = Application.persistentDataPath;
            Reset(path);
        }

        public static void Print(string line)
        {
            log.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        // Builds objects as a scene load does: Awake/OnEnable run once the whole build is done.
        public static void Build(Action build)
        {
            Engine.BeginDefer();
            try { build(); }
            finally { Engine.EndDefer(); }
        }

        // Opens a scene of the build list now, built by its registered builder and then by build.
        public static void Open(string sceneName, Action build = null)
        {
            if (build != null) SceneBuilders[sceneName] = build;
            Engine.LoadScene(Array.IndexOf(BuildList, sceneName), sceneName);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Step();
        }

        public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / FrameTime - 1e-4));

        public static void PressKey(KeyCode key) { Input.Press(key); Engine.Step(); }

        public static void SendToAll(string message, object arg)
        {
            foreach (GameObject go in Engine.AllObjects())
                if (go.activeInHierarchy) Engine.SendMessage(go, message, arg, SendMessageOptions.DontRequireReceiver, arg != null);
        }

        public static IEnumerable<GameObject> Objects => Engine.AllObjects();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly int handle;
        internal Scene(string name, int buildIndex, int handle) { this.name = name; this.buildIndex = buildIndex; this.handle = handle; }
        public string name { get; }
        public int buildIndex { get; }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => Engine.ActiveScene;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// The mode is ignored, so an Additive load still replaces the scene here, whereas in Unity
        /// it keeps the open scenes; sceneLoaded is likewise always raised with Single.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            int index = Array.FindIndex(UnityHost.BuildList, n => string.Equals(n, sceneName, StringComparison.OrdinalIgnoreCase));
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            else Engine.pendingLoad = (index, UnityHost.BuildList[index]);
        }
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= UnityHost.BuildList.Length) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
            else Engine.pendingLoad = (sceneBuildIndex, UnityHost.BuildList[sceneBuildIndex]);
        }

        internal static void RaiseSceneLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        internal static void Reset() => sceneLoaded = null;
    }
}
