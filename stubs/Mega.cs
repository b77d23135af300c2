// Stand-in for the Mega mesh-modifier plug-in: the page flip, the modifier stack switch and the
// curve and rope deformers the walkways bend. No mesh is deformed; the values the scripts set and
// read are kept, the curve is evaluated through its keys and the rope answers its point at x,
// sunk under the weight hung there.
// Only what the game's scripts call. Own code, written from the callers.
using System.Collections.Generic;
using UnityEngine;

public enum MegaAxis { X, Y, Z }

/// <summary>The page-turn modifier; turn runs from 0 (flat) to 100 (turned).</summary>
public class MegaPageFlip : MonoBehaviour
{
    public float turn;
}

/// <summary>The object's modifier stack; it is switched on and off with enabled.</summary>
public class MegaModifyObject : MonoBehaviour
{
}

/// <summary>Bends a mesh along axis by a curve of keys (alpha 0..1 across bbox to a height).</summary>
public class MegaCurveDeform : MonoBehaviour
{
    public MegaAxis axis = MegaAxis.X;
    public Bounds bbox = new Bounds(Vector3.zero, Vector3.one);
    public float MaxDeviation = 50f;

    private readonly List<Key> keys = new List<Key> { new Key(0f), new Key(0.5f), new Key(1f) };

    private class Key
    {
        public float alpha, value, inTangent, outTangent;
        public Key(float alpha) { this.alpha = alpha; }
    }

    /// <summary>Sets key index at alpha to value; tangents are slopes (value per unit alpha).</summary>
    public void SetKey(int index, float alpha, float value, float inTangent, float outTangent)
    {
        while (keys.Count <= index) keys.Add(new Key(1f));
        Key k = keys[index];
        k.alpha = alpha;
        k.value = value;
        k.inTangent = inTangent;
        k.outTangent = outTangent;
    }

    /// <summary>The curve's value at alpha: Hermite between neighbouring keys, flat outside them.</summary>
    public float GetPos(float alpha)
    {
        if (alpha <= keys[0].alpha) return keys[0].value;
        for (int i = 0; i + 1 < keys.Count; i++)
        {
            Key a = keys[i], b = keys[i + 1];
            if (alpha > b.alpha) continue;
            float h = b.alpha - a.alpha;
            if (h <= 0f) return b.value;
            float s = (alpha - a.alpha) / h, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * h * a.outTangent
                 + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * h * b.inTangent;
        }
        return keys[keys.Count - 1].value;
    }
}

/// <summary>A rope hung between point masses (in the object's local x/y) that a weight pulls on.</summary>
public class MegaRopeDeform : MonoBehaviour
{
    public MegaAxis axis = MegaAxis.X;
    /// <summary>Where the weight hangs, in percent of the rope's length.</summary>
    public float weightPos;
    public float weight;
    public Soft soft = new Soft();

    public class Mass
    {
        public Vector2 pos;
        public Mass(Vector2 pos) { this.pos = pos; }
    }

    /// <summary>The rope's masses, first to last; a straight rope from x -5 to 5 until set.</summary>
    public class Soft
    {
        public List<Mass> masses = new List<Mass>();
        public Soft() { for (int i = 0; i <= 10; i++) masses.Add(new Mass(new Vector2(i - 5f, 0f))); }
    }

    /// <summary>How far a weight of 1 pulls the rope's middle down.</summary>
    private const float Give = 0.5f;

    /// <summary>Hangs the weight at x and returns the rope's point there, sunk under the weight
    /// (most in the middle, not at the fixed ends).</summary>
    public Vector2 SetWeight(float x, float weight)
    {
        List<Mass> m = soft.masses;
        float first = m[0].pos.x, last = m[m.Count - 1].pos.x;
        this.weight = weight;
        float along = last != first ? Mathf.Clamp01((x - first) / (last - first)) : 0f;
        weightPos = along * 100f;
        float sink = weight * Give * 4f * along * (1f - along);
        for (int i = 0; i + 1 < m.Count; i++)
        {
            Vector2 a = m[i].pos, b = m[i + 1].pos;
            if (x > b.x && i + 2 < m.Count) continue;
            float t = b.x != a.x ? Mathf.Clamp01((x - a.x) / (b.x - a.x)) : 0f;
            return new Vector2(x, a.y + (b.y - a.y) * t - sink);
        }
        return m[0].pos;
    }
}
