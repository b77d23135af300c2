// Stand-in for the Unity engine: time, keyboard and mouse input, the application and its levels,
// the screen, saved preferences, resources read from the Resources/ folder, logging and the plain
// box physics (trigger overlap and pointer picking).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> pendingDown = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> pendingUp = new HashSet<KeyCode>();
        internal static bool reset;

        // Called at the start of each frame: keys pressed or released since the last frame go down or up now.
        internal static void NextFrame()
        {
            down = pendingDown;
            up = pendingUp;
            pendingDown = new HashSet<KeyCode>();
            pendingUp = new HashSet<KeyCode>();
            reset = false;
        }

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) { return !reset && held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return !reset && down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !reset && up.Contains(key); }
        public static bool anyKeyDown { get { return !reset && down.Count > 0; } }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetButton(string buttonName) { return GetKey(Button(buttonName)); }
        public static bool GetButtonDown(string buttonName) { return GetKeyDown(Button(buttonName)); }
        public static void ResetInputAxes() { reset = true; }

        private static KeyCode Button(string buttonName)
        {
            switch (buttonName)
            {
                case "Jump": return KeyCode.Space;
                case "Fire1": return KeyCode.Mouse0;
                default: throw new ArgumentException("Input Button " + buttonName + " is not setup.");
            }
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string loadedLevelName { get { return Scene.loadedLevel; } }
        public static void LoadLevel(string name) { Scene.pendingLevel = name; }
        public static void Quit() { Host.quit = true; }

        // Nothing is drawn, so the screenshot is a blank one-pixel image.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }
        public static bool showCursor { get; set; } = true;

        public static Resolution[] resolutions
        {
            get
            {
                return new[] { new[] { 800, 600 }, new[] { 1024, 768 }, new[] { 1280, 720 }, new[] { 1920, 1080 } }
                    .Select(r => new Resolution { width = r[0], height = r[1] }).ToArray();
            }
        }

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    // Preferences are kept in a file in the working directory, so they survive a restart.
    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.txt";

        private static Dictionary<string, string> Read()
        {
            return File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Contains('='))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1)) : new Dictionary<string, string>();
        }

        private static void Write(Dictionary<string, string> prefs) { File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value)); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            return Read().TryGetValue(key, out v) ? int.Parse(v) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            Write(prefs);
        }

        public static void DeleteKey(string key)
        {
            Dictionary<string, string> prefs = Read();
            prefs.Remove(key);
            Write(prefs);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Loads from the Resources/ folder beside the program: text and XML as TextAsset, PNG as
    // Texture2D, WAV as a blank one-second AudioClip, a prefab as a prefab named after its file
    // holding the objects its lines list; anything missing is null.
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string dir = Path.Combine(folder, Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".xml":
                case ".txt": return new TextAsset { name = name, text = File.ReadAllText(file) };
                case ".png": return new Texture2D(1, 1) { name = name };
                case ".wav": return Host.Clip(name, 1f);
                case ".prefab": return Host.Prefab(Level(name, File.ReadAllLines(file)));
                default: return null;
            }
        }

        // One child a line: NAME X Y Z, then SX SY SZ for a trigger box, then the components to add,
        // each followed by its field=value settings (a texture field takes a blank texture so named).
        // A renderer shows a blank texture named after its object.
        private static GameObject Level(string name, string[] lines)
        {
            GameObject level = new GameObject(name);
            foreach (string[] w in lines.Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0))
            {
                float[] n = w.Skip(1).TakeWhile(t => float.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                    .Select(t => float.Parse(t, CultureInfo.InvariantCulture)).ToArray();
                GameObject go = new GameObject(w[0]);
                go.transform.parent = level.transform;
                go.transform.localPosition = new Vector3(n[0], n[1], n[2]);
                if (n.Length == 6)
                {
                    Collider box = go.AddComponent<BoxCollider>();
                    box.isTrigger = true;
                    box.size = new Vector3(n[3], n[4], n[5]);
                }
                Component c = null;
                foreach (string t in w.Skip(1 + n.Length))
                {
                    string[] set = t.Split('=');
                    if (set.Length == 1)
                    {
                        c = go.AddComponent(t);
                        if (c is Renderer) ((Renderer)c).material.mainTexture = new Texture2D(1, 1) { name = w[0] };
                        continue;
                    }
                    FieldInfo f = c.GetType().GetField(set[0]);
                    f.SetValue(c, typeof(Texture).IsAssignableFrom(f.FieldType) ? new Texture2D(1, 1) { name = set[1] }
                        : Convert.ChangeType(set[1], f.FieldType, CultureInfo.InvariantCulture));
                }
            }
            return level;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    // An axis-aligned box around its transform's position.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider { }

    public static class Physics
    {
        // There is no geometry to pick: the ray hits the collider that the host says is under the pointer.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Collider c = Host.pointed;
            if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || ((1 << c.gameObject.layer) & layerMask) == 0) return false;
            hitInfo.collider = c;
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
