/*
 * Runs the host as a text-driven loop. Every scene builder is registered, then one scene is loaded
 * by the name in the first argument. Each input line becomes one command that drives Host (key
 * state, time, pointing, clicking), and most commands advance exactly one frame with Host.Step.
 * Look reports the current frame as plain lines and formats every number to two decimals through
 * N, V and C, so small float noise does not change the output. Touch and Leave share touchedFrom,
 * so a Leave only undoes an earlier Touch of the same name.
 */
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
        // One frame runs before any command is read, so the loaded scene's objects have started
        // before the first command.
        Host.Step();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // A failing command, such as a bad key name, a missing object or an unparsable number,
            // prints its message, and the loop goes on to the next line.
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    // Carries out one command and returns what it prints.
    public static string Run(string line)
    {
        // Splitting into at most two parts keeps spaces inside the argument, so "point Main
        // Camera" looks up the object named "Main Camera".
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : null;
        switch (words[0].ToLowerInvariant())
        {
            case "": return "";
            case "press": Host.Press(Key(arg)); Host.Step(); return "";
            case "release": Host.Release(Key(arg)); Host.Step(); return "";
            // Tap takes two frames, one with the key down and one with it up, so scripts that poll
            // for a press and for a release each get their own frame.
            case "tap": Host.Press(Key(arg)); Host.Step(); Host.Release(Key(arg)); Host.Step(); return "";
            // Invariant culture makes "0.5" parse the same on any locale; wait leaves the stepping
            // to Host.Wait.
            case "wait": Host.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); return "";
            case "touch": return Touch(arg);
            case "leave": Leave(arg); Host.Step(); return "";
            case "point":
                // With no name the pointer is cleared. A name that finds no object throws here,
                // and Main prints the error.
                Host.Point(arg == null ? null : GameObject.Find(arg).GetComponent<Collider>());
                Host.Step();
                return "";
            case "click": Host.Click(); Host.Step(); return "";
            case "look": return Look();
            case "quit": Application.Quit(); return "";
            default: return "unknown command: " + words[0] + "\n";
        }
    }

    /// <summary>
    /// Parsing ignores case, so "space" and "Space" both give KeyCode.Space; an unknown name
    /// throws.
    /// </summary>
    private static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

    // Where the player stood before touching each trigger.
    private static readonly Dictionary<string, Vector3> touchedFrom = new Dictionary<string, Vector3>();

    // The player stands in the scene's trigger NAME; a name the scene does not hold changes nothing.
    private static string Touch(string name)
    {
        GameObject player = GameObject.Find("Player");
        GameObject trigger = GameObject.Find(name);
        if (trigger == null || trigger.collider == null || !trigger.collider.isTrigger || player == null)
            return "no trigger " + name + " in this scene\n";
        // Touching the same trigger again before leaving overwrites the stored spot, so Leave
        // returns the player to where it stood before the latest touch.
        touchedFrom[name] = player.transform.position;
        // The player jumps to the trigger's centre, and the frame stepped next is where trigger
        // events can fire.
        player.transform.position = trigger.transform.position;
        Host.Step();
        return "";
    }

    // The player steps out of trigger NAME, back to where it stood.
    private static void Leave(string name)
    {
        Vector3 from;
        // A name that was never touched, or was already left, changes nothing, although Run still
        // steps a frame.
        if (touchedFrom.TryGetValue(name, out from) && GameObject.Find("Player") != null)
        {
            // Removing the entry makes a second Leave of the same name do nothing.
            touchedFrom.Remove(name);
            GameObject.Find("Player").transform.position = from;
        }
    }

    // The screen: the scene, every visible text and texture and shown renderer where it stands, the
    // main camera, lights, emitting particles, playing movies, animations and sounds.
    public static string Look()
    {
        System.Text.StringBuilder s = new System.Text.StringBuilder();
        // Time is printed to two decimals so that separate runs compare line by line.
        s.AppendLine("scene: " + Application.loadedLevelName + "  time " + Time.time.ToString("F2"));
        foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>())
            if (t.renderer == null || t.renderer.isVisible) Line(s, "text", t, t.text + Place(t, t.color));
        foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>())
            if (t.enabled) Line(s, "gui text", t, t.text + " alpha " + N(t.color.a) + Place(t, Color.white));
        foreach (GUITexture t in Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>())
            if (t.enabled) Line(s, "gui texture", t, (t.texture != null ? t.texture.name : "") + " alpha " + N(t.color.a) + Place(t, Color.white));
        // Renderers that carry a TextMesh are skipped here because their text was already listed
        // above.
        foreach (Renderer r in Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>())
            if (r.isVisible && r.GetComponent<TextMesh>() == null)
                Line(s, "shown", r, (r.material.mainTexture != null ? r.material.mainTexture.name : "") + Place(r, r.material.color));
        Camera cam = Camera.main;
        if (cam != null) Line(s, "camera", cam, "at " + V(cam.transform.position) + " background " + C(cam.backgroundColor));
        foreach (Light l in Object.FindObjectsOfType(typeof(Light)).Cast<Light>())
            if (l.enabled) Line(s, "light", l, "intensity " + N(l.intensity));
        foreach (ParticleEmitter p in Object.FindObjectsOfType(typeof(ParticleEmitter)).Cast<ParticleEmitter>())
            if (p.emit) Line(s, "particles", p, "");
        foreach (ParticleSystem p in Object.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>())
            if (p.isPlaying) Line(s, "particles", p, "");
        // This pass checks every renderer again, visible or not, so a playing movie is listed even
        // when it is hidden.
        foreach (Renderer r in Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>())
            if (r.material.mainTexture is MovieTexture && ((MovieTexture)r.material.mainTexture).isPlaying) Line(s, "movie", r, r.material.mainTexture.name);
        foreach (tk2dAnimatedSprite a in Object.FindObjectsOfType(typeof(tk2dAnimatedSprite)).Cast<tk2dAnimatedSprite>())
            if (a.Playing() != null) Line(s, "animation", a, a.Playing());
        foreach (SkeletonAnimation a in Object.FindObjectsOfType(typeof(SkeletonAnimation)).Cast<SkeletonAnimation>())
            if (a.state.Playing(0) != null) Line(s, "animation", a, a.state.Playing(0));
        // The time is the clip's playing position in seconds, to one decimal.
        foreach (AudioSource a in Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>())
            if (a.isPlaying) Line(s, "sound", a, a.clip.name + " at " + a.time.ToString("F1"));
        return s.ToString();
    }

    // Where a shown object stands, then its turn, scale, texture offset and colour where not plain.
    private static string Place(Component c, Color colour)
    {
        Transform t = c.transform;
        Vector3 turn = new Vector3(Angle(t.eulerAngles.x), Angle(t.eulerAngles.y), Angle(t.eulerAngles.z));
        string s = " at " + V(t.position);
        // Comparing the formatted strings treats anything that rounds to zero as unturned. For
        // example, eulerAngles (0, 359.999, 0) gives Angle -0.001, which prints as 0.00, so no
        // turn is shown.
        if (V(turn) != V(Vector3.zero)) s += " turned " + V(turn);
        // Scale is compared the same way against (1, 1, 1), so only a change that shows at two
        // decimals is printed.
        if (V(t.localScale) != V(Vector3.one)) s += " scaled " + V(t.localScale);
        Renderer r = c.GetComponent<Renderer>();
        // Widening the Vector2 offset to a Vector3 lets it use the same V comparison.
        Vector3 offset = r != null ? (Vector3)r.material.mainTextureOffset : Vector3.zero;
        if (V(offset) != V(Vector3.zero)) s += " offset (" + N(offset.x) + ", " + N(offset.y) + ")";
        // Callers with no colour of their own pass white, which prints nothing.
        if (C(colour) != C(Color.white)) s += " colour " + C(colour);
        return s;
    }

    /// <summary>
    /// Adding 0.0 turns the negative zero that rounding gives for values like -0.004 into positive
    /// zero, so it prints 0.00 and not -0.00.
    /// </summary>
    private static string N(float v) { return (Math.Round(v, 2) + 0.0).ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }

    // An angle from -180 to 180 degrees.
    private static float Angle(float a) { return (a % 360 + 540) % 360 - 180; }

    private static string V(Vector3 v) { return "(" + N(v.x) + ", " + N(v.y) + ", " + N(v.z) + ")"; }

    private static string C(Color c) { return "(" + N(c.r) + ", " + N(c.g) + ", " + N(c.b) + ", " + N(c.a) + ")"; }

    private static void Line(System.Text.StringBuilder s, string what, Component c, string detail)
    {
        // Newlines become " | " so each object stays on one output line. A detail that starts with
        // a space, as a nameless texture's " alpha ...", is trimmed, and an empty detail drops the
        // colon.
        s.AppendLine("  " + what + " " + c.name + (string.IsNullOrEmpty(detail) ? "" : ": " + detail.Replace("\n", " | ").TrimStart()));
    }
}
