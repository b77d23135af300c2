// Stand-in for the cInput key-binding plug-in (cInput and its cGUI binding screen): named keys,
// each bound to up to a few keys given by name ("LeftArrow", "Space", "Z", "Escape", ...), and
// named axes made of a negative and a positive key, all read through UnityEngine.Input. Joystick
// names ("JoystickButton7", "Joy1 Axis 1-") are kept but never pressed. The binding screen itself is not rebuilt: cGUI only keeps its flag and skin.
// Only what the game's scripts call. Own code, written from the callers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class cInput
{
    private static readonly Dictionary<string, string[]> keys = new Dictionary<string, string[]>();
    private static readonly Dictionary<string, string[]> axes = new Dictionary<string, string[]>();

    /// <summary>Binds the named key to the given key names (primary first).</summary>
    public static void SetKey(string name, params string[] keyNames) { keys[name] = keyNames; }

    /// <summary>The axis reads -1 while the negative named key is held, +1 for the positive one.</summary>
    public static void SetAxis(string axisName, string negativeKeyName, string positiveKeyName)
    {
        axes[axisName] = new[] { negativeKeyName, positiveKeyName };
    }

    public static bool IsKeyDefined(string name) { return keys.ContainsKey(name); }

    /// <summary>Forgets every binding and axis.</summary>
    public static void Clear()
    {
        keys.Clear();
        axes.Clear();
    }

    public static bool GetKey(string name) { return Codes(name).Any(Input.GetKey); }
    public static bool GetKeyDown(string name) { return Codes(name).Any(Input.GetKeyDown); }
    public static bool GetKeyUp(string name) { return Codes(name).Any(Input.GetKeyUp); }

    public static float GetAxisRaw(string axisName)
    {
        string[] pair;
        if (!axes.TryGetValue(axisName, out pair)) return 0f;
        return (GetKey(pair[1]) ? 1f : 0f) - (GetKey(pair[0]) ? 1f : 0f);
    }

    private static IEnumerable<KeyCode> Codes(string name)
    {
        string[] names;
        if (!keys.TryGetValue(name, out names)) yield break;
        foreach (string keyName in names)
        {
            KeyCode code;
            if (keyName != null && Enum.TryParse(keyName, false, out code)) yield return code;
        }
    }
}

public static class cGUI
{
    /// <summary>The skin the binding screen would be drawn with.</summary>
    public static GUISkin cSkin;

    /// <summary>True while the binding screen is open.</summary>
    public static bool showingInputGUI;

    /// <summary>Opens or closes the binding screen.</summary>
    public static void ToggleGUI() { showingInputGUI = !showingInputGUI; }
}
