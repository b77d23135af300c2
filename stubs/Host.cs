// Stand-in only, not part of Unity's API: what the engine's host does around the scripts. It keeps
// the scene builders by name, steps frames, presses and releases keys, says which collider is
// under the pointer and clicks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        private const float FrameTime = 1f / 60f;
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool quit;
        internal static Collider pointed;

        public static bool QuitRequested { get { return quit; } }

        // Exceptions thrown by scripts, logged as the engine logs them.
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e);
        }

        public static void Register(string scene, Action build) { scenes[scene] = build; }

        // Builds the named scene now, in place of the current one.
        public static void Load(string scene)
        {
            Scene.pendingLevel = null;
            Scene.Load(scene);
        }

        // Clears everything: no scene, time zero, no keys held, nothing pointed at, the screen and volume as at launch.
        public static void Reset()
        {
            foreach (GameObject go in Scene.objects.ToArray()) Scene.DestroyNow(go);
            Scene.destroyQueue.Clear();
            Scene.pendingLevel = null;
            Scene.loadedLevel = "";
            Time.time = 0;
            Input.held.Clear();
            Input.NextFrame();
            Input.NextFrame();
            pointed = null;
            quit = false;
            Errors.Clear();
            Screen.SetResolution(1280, 720, false);
            AudioListener.volume = 1f;
        }

        public static void Step()
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Input.NextFrame();
            if (Input.down.Contains(KeyCode.Mouse0) && pointed != null && pointed.gameObject.activeInHierarchy)
                pointed.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            Scene.Frame();
        }

        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - FrameTime / 2 && !quit; t += FrameTime) Step();
        }

        public static void Press(KeyCode key)
        {
            if (Input.held.Add(key)) Input.pendingDown.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (Input.held.Remove(key)) Input.pendingUp.Add(key);
        }

        // The pointer is over this collider (null: over nothing).
        public static void Point(Collider collider)
        {
            pointed = collider;
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }

        public static void Click()
        {
            Press(KeyCode.Mouse0);
            Step();
            Release(KeyCode.Mouse0);
        }

        // Takes an object and its children out of the scene: a prefab that Instantiate copies.
        public static GameObject Prefab(GameObject go)
        {
            Scene.objects.Remove(go);
            go.isPrefab = true;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>()) mb.awoken = false;
            foreach (Transform child in go.transform) Prefab(child.gameObject);
            return go;
        }

        public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
    }
}
