// Stand-in for the iTween tweening plug-in: each call adds an iTween component to the target
// object; the engine updates it every frame, it moves, turns, scales or fades the object (or
// counts a value) over "time" seconds after "delay", loops when asked, and reports through
// SendMessage ("onupdate" with the current value, "oncomplete" on "oncompletetarget").
// Only what the game's scripts call. Own code, written from the callers.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInSine, easeInOutSine, easeOutCubic, easeOutExpo, easeInBack, easeOutBack }

    public enum LoopType { none, loop, pingPong }

    private enum Kind { Move, Rotate, Scale, Fade, Value }

    private Kind kind;
    private bool relative;            // the "By" calls
    private Hashtable args;
    private float duration, delayLeft, elapsed;
    private EaseType ease;
    private LoopType loop;
    private bool begun, done, backwards;

    private bool local;
    private Vector3 from, to;         // position, euler angles or scale
    private Quaternion startRotation; // RotateBy turns from here
    private float fromValue, toValue; // ValueTo value or FadeTo alpha

    // ---- the calls ----

    public static Hashtable Hash(params object[] keysAndValues)
    {
        Hashtable table = new Hashtable();
        // Unlike iTween, which logs an error and returns null for an odd number of arguments, this
        // stub silently drops a final key that has no value.
        for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
            table[keysAndValues[i]] = keysAndValues[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
    public static void MoveBy(GameObject target, Vector3 amount, float time) { MoveBy(target, Hash("amount", amount, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
    /// <summary>Amounts are in whole turns: 0.5 is half a turn (180 degrees).</summary>
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
    /// <summary>The amount multiplies the current scale.</summary>
    public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
    public static void ScaleBy(GameObject target, Vector3 amount, float time) { ScaleBy(target, Hash("amount", amount, "time", time)); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }
    /// <summary>Fades the alpha of the object's GUITexture, GUIText and renderer colours.</summary>
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, false); }
    public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }

    /// <summary>Removes every tween of the object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) tween.Finish();
    }

    private static void Launch(GameObject target, Hashtable args, Kind kind, bool relative)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.relative = relative;
        tween.args = args;
        // iTween can also take a "speed" in place of "time"; this stub reads only "time" and
        // ignores "speed".
        tween.duration = Number(args, "time", 1f);
        tween.delayLeft = Number(args, "delay", 0f);
        // iTween also accepts the easetype and looptype as names in strings; this stub casts
        // straight to the enums, so a string value throws an InvalidCastException.
        tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        tween.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (tween.delayLeft <= 0f) tween.Begin();
    }

    // ---- running over the frames ----

    void Update()
    {
        if (done) return;
        if (!begun)
        {
            delayLeft -= Time.deltaTime;
            if (delayLeft > 0f) return;
            Begin();
            if (done) return;
            elapsed = -delayLeft; // the part of this frame after the delay ran out
        }
        else
        {
            elapsed += Time.deltaTime;
        }
        Step();
    }

    // Takes the start values now (after the delay) and replaces older tweens of the same kind.
    private void Begin()
    {
        begun = true;
        foreach (iTween other in GetComponents<iTween>())
            if (other != this && other.begun && !other.done && other.kind == kind
                && (kind != Kind.Value || Text("onupdate") == other.Text("onupdate")))
                other.Finish();

        Transform t = transform;
        switch (kind)
        {
            case Kind.Move:
                from = local ? t.localPosition : t.position;
                if (relative)
                    to = from + (local ? Quaternion.identity : t.rotation) * Vector(from * 0f, "amount");
                else
                    to = Vector(from, "position");
                break;
            case Kind.Rotate:
                if (relative)
                {
                    startRotation = t.localRotation;
                    from = Vector3.zero;
                    to = Vector(Vector3.zero, "amount") * 360f;
                }
                else
                {
                    from = local ? t.localEulerAngles : t.eulerAngles;
                    Vector3 target = Vector(from, "rotation");
                    to = new Vector3(from.x + Turn(from.x, target.x), from.y + Turn(from.y, target.y), from.z + Turn(from.z, target.z));
                }
                break;
            case Kind.Scale:
                from = t.localScale;
                if (relative)
                {
                    Vector3 by = Vector(Vector3.one, "amount");
                    to = new Vector3(from.x * by.x, from.y * by.y, from.z * by.z);
                }
                else
                    to = Vector(from, "scale");
                break;
            case Kind.Fade:
                fromValue = Alpha();
                toValue = Number(args, "alpha", 0f);
                break;
            case Kind.Value:
                fromValue = Number(args, "from", 0f);
                toValue = Number(args, "to", 0f);
                break;
        }
        if (duration <= 0f) Step();
    }

    private void Step()
    {
        while (duration > 0f && elapsed >= duration && loop != LoopType.none)
        {
            elapsed -= duration;
            if (loop == LoopType.pingPong) backwards = !backwards;
        }
        float p = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
        Apply(Ease(backwards ? 1f - p : p));
        if (p >= 1f && loop == LoopType.none)
        {
            Finish();
            if (args.ContainsKey("oncomplete"))
            {
                GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
                // Unlike iTween, "oncompleteparams" is ignored, so the message always goes without
                // an argument.
                receiver.SendMessage(Text("oncomplete"), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void Apply(float e)
    {
        Transform t = transform;
        Vector3 v = from + (to - from) * e;
        float value = fromValue + (toValue - fromValue) * e;
        switch (kind)
        {
            case Kind.Move:
                if (local) t.localPosition = v; else t.position = v;
                break;
            case Kind.Rotate:
                if (relative) t.localRotation = startRotation * Quaternion.Euler(v);
                else if (local) t.localEulerAngles = v;
                else t.eulerAngles = v;
                break;
            case Kind.Scale:
                t.localScale = v;
                break;
            case Kind.Fade:
                SetAlpha(value);
                break;
        }
        if (args.ContainsKey("onupdate"))
        {
            // iTween sends onupdate to "onupdatetarget" with "onupdateparams"; this stub ignores
            // both keys and always sends to the tween's own object, passing the value only for
            // ValueTo.
            if (kind == Kind.Value) SendMessage(Text("onupdate"), value, SendMessageOptions.DontRequireReceiver);
            else gameObject.SendMessage(Text("onupdate"), SendMessageOptions.DontRequireReceiver);
        }
    }

    private void Finish()
    {
        done = true;
        Destroy(this);
    }

    // ---- helpers ----

    private float Alpha()
    {
        GUITexture texture = gameObject.guiTexture;
        if (texture != null) return texture.color.a;
        GUIText text = gameObject.guiText;
        if (text != null) return text.material.color.a;
        Renderer shown = gameObject.renderer;
        if (shown != null) return shown.material.color.a;
        return 1f;
    }

    /// <summary>
    /// iTween's FadeTo also fades child objects unless "includechildren" is false; this stub
    /// changes only the object itself.
    /// </summary>
    private void SetAlpha(float a)
    {
        GUITexture texture = gameObject.guiTexture;
        if (texture != null) { Color c = texture.color; c.a = a; texture.color = c; }
        GUIText text = gameObject.guiText;
        if (text != null) { Color c = text.material.color; c.a = a; text.material.color = c; }
        Renderer shown = gameObject.renderer;
        if (shown != null) { Color c = shown.material.color; c.a = a; shown.material.color = c; }
    }

    // A Vector3 (or a Transform's position, euler angles or scale) under the key, else the
    // current value, with "x", "y", "z" overriding single axes.
    private Vector3 Vector(Vector3 current, string key)
    {
        Vector3 v = current;
        object given = args[key];
        if (given is Vector3) v = (Vector3)given;
        else if (given is Transform)
        {
            Transform other = (Transform)given;
            if (kind == Kind.Rotate) v = local ? other.localEulerAngles : other.eulerAngles;
            else if (kind == Kind.Scale) v = other.localScale;
            else v = local ? other.localPosition : other.position;
        }
        v.x = Number(args, "x", v.x);
        v.y = Number(args, "y", v.y);
        v.z = Number(args, "z", v.z);
        return v;
    }

    // Degrees to add to reach the target angle the short way round.
    private static float Turn(float fromAngle, float toAngle)
    {
        float d = (toAngle - fromAngle) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    private string Text(string key) { return (string)args[key]; }

    private static float Number(Hashtable args, string key, float fallback)
    {
        return args[key] == null ? fallback : Convert.ToSingle(args[key]);
    }

    private float Ease(float p)
    {
        const float back = 1.70158f;
        switch (ease)
        {
            case EaseType.easeInSine: return 1f - MathF.Cos(p * MathF.PI / 2f);
            case EaseType.easeInOutSine: return (1f - MathF.Cos(p * MathF.PI)) / 2f;
            case EaseType.easeOutCubic: { float q = 1f - p; return 1f - q * q * q; }
            case EaseType.easeOutExpo: return p >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * p);
            case EaseType.easeInBack: return p * p * ((back + 1f) * p - back);
            case EaseType.easeOutBack: { float q = p - 1f; return 1f + q * q * ((back + 1f) * q + back); }
            default: return p;
        }
    }
}
