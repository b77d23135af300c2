// Stand-in for the Unity engine: the scene's object list and the frame loop's steps in Unity's
// order (Start, trigger messages, Update, coroutines, LateUpdate, destruction, pending level load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static string pendingLevel;
        internal static string loadedLevel = "";
        private static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.awoken) return;
            mb.awoken = true;
            mb.Call("Awake", null);
        }

        internal static void AwakeAll(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Awake(c);
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) AwakeAll(child.gameObject);
        }

        private static IEnumerable<MonoBehaviour> Running()
        {
            return objects.ToArray().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray())
                .Where(mb => mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy).ToList();
        }

        internal static void Frame()
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                mb.Call("Start", null);
            }
            Triggers();
            foreach (MonoBehaviour mb in Running()) if (mb.enabled && mb.gameObject.activeInHierarchy) mb.Call("Update", null);
            foreach (MonoBehaviour mb in Running())
            {
                foreach (Coroutine co in mb.coroutines.ToArray())
                {
                    if (!mb.enabled || mb.destroyed || !mb.gameObject.activeInHierarchy) break;
                    try { co.Advance(); }
                    catch (Exception e) { co.done = true; Host.Fail(e); }
                }
                mb.coroutines.RemoveAll(co => co.done);
            }
            foreach (MonoBehaviour mb in Running()) if (mb.enabled && mb.gameObject.activeInHierarchy) mb.Call("LateUpdate", null);
            foreach (AudioSource a in objects.ToArray().SelectMany(go => go.components.OfType<AudioSource>()).ToArray()) a.Advance();
            // Objects destroyed by an OnDestroy here go in the same frame, as a room's level does with its room.
            KeyValuePair<Object, float> d;
            while (!ReferenceEquals((d = destroyQueue.FirstOrDefault(q => q.Value <= Time.time)).Key, null))
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level);
            }
        }

        internal static void Load(string level)
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            destroyQueue.Clear();
            touching.Clear();
            loadedLevel = level;
            Host.scenes[level]();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) ((MonoBehaviour)c).Call("OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.Cast<Transform>().ToArray()) DestroyNow(child.gameObject);
            // Unity calls OnDisable before OnDestroy on a destroyed object's enabled scripts; this
            // stub sends only OnDestroy, and only to scripts that were awoken.
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (mb.awoken) mb.Call("OnDestroy", null);
            go.transform.parent = null;
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        // Each frame a trigger overlapping a solid collider sends OnTriggerEnter, Stay and Exit to both objects.
        private static void Triggers()
        {
            List<Collider> live = objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            // Unity reports trigger contacts only where one of the pair has a Rigidbody, and it
            // does so with the physics steps; this stub pairs colliders by bounds overlap alone,
            // with no Rigidbody check, once per frame before Update.
            foreach (Collider a in live.Where(c => c.isTrigger))
                foreach (Collider b in live.Where(c => !c.isTrigger && c.gameObject != a.gameObject))
                    if (a.bounds.Intersects(b.bounds)) now.Add(new KeyValuePair<Collider, Collider>(a, b));
            foreach (KeyValuePair<Collider, Collider> pair in now)
                Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (KeyValuePair<Collider, Collider> pair in touching.Where(p => !now.Contains(p)).ToArray())
                if (pair.Key.gameObject.activeInHierarchy && pair.Value.gameObject.activeInHierarchy) Touch(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void Touch(KeyValuePair<Collider, Collider> pair, string message)
        {
            pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
            if (!pair.Value.destroyed) pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
        }

        // Copies a prefab or scene object with its children and scripts; references inside the copied
        // hierarchy are pointed at the copies, as the engine does.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            foreach (Object o in map.Values.ToArray())
            {
                if (!(o is Component) || o is Transform) continue;
                for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object v = f.GetValue(o) as Object;
                        if (!ReferenceEquals(v, null) && map.ContainsKey(v)) f.SetValue(o, map[v]);
                    }
            }
            copy.name = original.name + "(Clone)";
            if (copy.activeInHierarchy) AwakeAll(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            map[original] = copy;
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            Transform t = copy.transform;
            map[original.transform] = t;
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            foreach (Component c in original.components.Skip(1))
            {
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform) Copy(child.gameObject, map).transform.SetParent(t, false);
            return copy;
        }
    }
}
