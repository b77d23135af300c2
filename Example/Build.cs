/*
 * Creates named scene objects, each optionally under a parent at a local position, and gives them
 * blank 1x1 textures and clips named after the object, so Program.Look can report every texture
 * and sound by name. Every helper goes through Obj, so naming and parenting follow one rule. The
 * component helpers return what they add, so a scene builder can wire a script field in one
 * expression.
 */
using UnityEngine;

/// <summary>
/// Small helpers the scene builders share: objects placed in the hierarchy, and blank art, sound
/// and colliders for the scripts to use.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // Parenting comes first, so the position set next is local to the parent; with no parent
        // it is the world position.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Returns the same object, so a builder can wrap another helper's result, as
    /// Build.Inactive(Build.Sprite(...)).
    /// </summary>
    public static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // A shown quad: a renderer with a blank texture named after the object.
    public static GameObject Sprite(string name, GameObject parent = null, bool shown = true)
    {
        GameObject go = Obj(name, parent);
        Renderer r = go.AddComponent<MeshRenderer>();
        r.material.mainTexture = Tex(name);
        // A hidden sprite keeps its renderer but has it disabled; Look lists only renderers that
        // are visible.
        r.enabled = shown;
        return go;
    }

    public static TextMesh Text(string name, GameObject parent = null, string text = "")
    {
        GameObject go = Obj(name, parent);
        // The TextMesh draws through this renderer, and Look decides whether a text shows by that
        // renderer's visibility.
        go.AddComponent<MeshRenderer>();
        TextMesh t = go.AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    public static GUIText GuiText(string name, GameObject parent = null, string text = "")
    {
        GUIText t = Obj(name, parent).AddComponent<GUIText>();
        t.text = text;
        return t;
    }

    public static GUITexture GuiTexture(string name, GameObject parent = null)
    {
        GUITexture t = Obj(name, parent).AddComponent<GUITexture>();
        t.texture = Tex(name);
        return t;
    }

    public static AudioSource Sound(GameObject go, float length = 2f)
    {
        AudioSource a = go.AddComponent<AudioSource>();
        // The clip is named after the object, so Look's sound line reads as the object's name.
        a.clip = Clip(go.name, length);
        return a;
    }

    public static AudioClip Clip(string name, float length = 2f) { return Host.Clip(name, length); }

    public static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

    public static Collider Box(GameObject go, bool trigger = false, float sx = 1, float sy = 1, float sz = 1)
    {
        Collider c = go.AddComponent<BoxCollider>();
        c.isTrigger = trigger;
        c.size = new Vector3(sx, sy, sz);
        return c;
    }

    public static Camera Cam(string name, GameObject parent = null, bool main = false)
    {
        GameObject go = Obj(name, parent);
        // The tag is what lets Camera.main, which Look uses, find this camera.
        if (main) go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }
}
