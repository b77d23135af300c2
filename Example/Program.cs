using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part: registers a builder for each scene, loads the named one (default preview) and
/// runs frames while it reads commands from standard input, one a line:
/// press/release/tap KEY, wait SECONDS, touch/leave NAME, point [NAME], click, look, quit.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.RegisterAll();
        Host.Load(args.Length > 0 ? args[0] : "preview");
        Host.Step();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    // Carries out one command and returns what it prints.
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : null;
        switch (words[0].ToLowerInvariant())
        {
            case "": return "";
            case "press": Host.Press(Key(arg)); Host.Step(); return "";
            case "release": Host.Release(Key(arg)); Host.Step(); return "";
            case "tap": Host.Press(Key(arg)); Host.Step(); Host.Release(Key(arg)); Host.Step(); return "";
            case "wait": Host.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); return "";
            case "touch": Touch(arg); Host.Step(); return "";
            case "leave": Leave(arg); Host.Step(); return "";
            case "point":
                Host.Point(arg == null ? null : GameObject.Find(arg).GetComponent<Collider>());
                Host.Step();
                return "";
            case "click": Host.Click(); Host.Step(); return "";
            case "look": return Look();
            case "quit": Application.Quit(); return "";
            default: return "unknown command: " + words[0] + "\n";
        }
    }

    private static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

    // Triggers the host made for touch, and where the player stood before touching a scene trigger.
    private static readonly HashSet<GameObject> made = new HashSet<GameObject>();
    private static readonly Dictionary<string, Vector3> touchedFrom = new Dictionary<string, Vector3>();

    // The player stands in trigger NAME: a scene trigger of that name, or else one made at the player.
    private static void Touch(string name)
    {
        GameObject player = GameObject.Find("Player");
        GameObject trigger = GameObject.Find(name);
        if (trigger != null && trigger.GetComponent<Collider>() != null && !made.Contains(trigger) && player != null)
        {
            touchedFrom[name] = player.transform.position;
            player.transform.position = trigger.transform.position;
            return;
        }
        if (trigger == null)
        {
            trigger = Build.Obj(name);
            Build.Box(trigger, true, 0.5f, 0.5f, 0.5f);
            made.Add(trigger);
        }
        if (player != null) trigger.transform.position = player.transform.position;
    }

    // The player steps out of trigger NAME: back to where it stood, or a made trigger goes away.
    private static void Leave(string name)
    {
        GameObject trigger = GameObject.Find(name);
        Vector3 from;
        if (touchedFrom.TryGetValue(name, out from) && GameObject.Find("Player") != null)
        {
            touchedFrom.Remove(name);
            GameObject.Find("Player").transform.position = from;
        }
        else if (trigger != null && made.Remove(trigger))
        {
            trigger.transform.position = new Vector3(0, -1000, 0);
            Host.Step();
            Object.Destroy(trigger);
        }
    }

    // The screen: the scene, every visible text and texture, every shown renderer, every playing sound.
    public static string Look()
    {
        System.Text.StringBuilder s = new System.Text.StringBuilder();
        s.AppendLine("scene: " + Application.loadedLevelName + "  time " + Time.time.ToString("F2"));
        foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>())
            if (t.renderer == null || t.renderer.isVisible) Line(s, "text", t, t.text);
        foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>())
            if (t.enabled) Line(s, "gui text", t, t.text + " alpha " + t.color.a.ToString("F2"));
        foreach (GUITexture t in Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>())
            if (t.enabled) Line(s, "gui texture", t, (t.texture != null ? t.texture.name : "") + " alpha " + t.color.a.ToString("F2"));
        foreach (Renderer r in Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>())
            if (r.isVisible && r.GetComponent<TextMesh>() == null)
                Line(s, "shown", r, r.material.mainTexture != null ? r.material.mainTexture.name : "");
        foreach (AudioSource a in Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>())
            if (a.isPlaying) Line(s, "sound", a, a.clip.name + " at " + a.time.ToString("F1"));
        return s.ToString();
    }

    private static void Line(System.Text.StringBuilder s, string what, Component c, string detail)
    {
        s.AppendLine("  " + what + " " + c.name + (string.IsNullOrEmpty(detail) ? "" : ": " + detail.Replace("\n", " | ")));
    }
}
