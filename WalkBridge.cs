/*
 * Keeps an object standing on a curve-deformed bridge, also in the editor. Inside the bridge's x-z
 * bounds it bends the curve to sag under the object and sets the object's height to the curve
 * there plus offset; outside the bounds it flattens the curve.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WalkBridge : MonoBehaviour
{
    public GameObject bridge;
    [HideInInspector]
    public MegaCurveDeform mod;
    public float offset;
    public float smooth;

    void Update()
    {
        if (bridge)
        {
            if (mod == null)
            {
                mod = bridge.GetComponent<MegaCurveDeform>();
            }

            if (mod)
            {
                int axis = (int)mod.axis;
                Vector3 player = transform.position;
                Vector3 point = mod.transform.worldToLocalMatrix.MultiplyPoint(player);
                if (point.x > mod.bbox.min.x && point.x < mod.bbox.max.x && point.z > mod.bbox.min.z && point.z < mod.bbox.max.z)
                {
                    // alpha is the object's fraction along the deform axis of the bounds, e.g.
                    // 0.25 a quarter of the way across.
                    float alpha = (point[axis] - mod.bbox.min[axis]) / (mod.bbox.max[axis] - mod.bbox.min[axis]);
                    SetPos(mod, alpha);
                    point.y = mod.GetPos(alpha) + offset * 0.01f;
                    transform.position = bridge.transform.localToWorldMatrix.MultiplyPoint(point);
                }
                else
                {
                   SetPos(mod, 0f);
                }
            }
        }
    }

    float easeInOutSine(float start, float end, float value)
    {
        end -= start;
        // Returns start at value 0, end at 1 and their midpoint at 0.5, following half a cosine
        // wave.
        return -end / 2 * (Mathf.Cos(Mathf.PI * value / 1) - 1) + start;
    }

    public void SetPos(MegaCurveDeform mod, float alpha)
    {
        float point = 0;

        // The sag is deepest at alpha 0.5: with MaxDeviation 50 it is -0.5 there and -0.25 at
        // alpha 0.25 or 0.75.
        if (alpha < 0.5f)
        {
            point = easeInOutSine(0, - mod.MaxDeviation * 0.01f, alpha / 0.5f);
        }
        else
        {
            point = easeInOutSine( -mod.MaxDeviation * 0.01f, 0, (alpha - 0.5f) / 0.5f);
        }

        mod.SetKey(0, 0.0f, 0.0f, Mathf.Tan(0), Mathf.Tan(Mathf.Atan2(point, alpha)));
        // The tan of an Atan2 is the slope point/alpha, and smooth blends each inner tangent from
        // flat toward the straight line to the middle key.
        float inTangent = Mathf.Lerp(Mathf.Tan(0), Mathf.Tan(Mathf.Atan2(point, alpha)), smooth);
        float outTangent = Mathf.Lerp(Mathf.Tan(Mathf.PI), Mathf.Tan(Mathf.Atan2(point, alpha - 1)), smooth);
        // Clamping keeps the middle key strictly between the end keys at 0 and 1.
        mod.SetKey(1, Mathf.Clamp(alpha,0.001f,0.999f), point, inTangent, outTangent);
        mod.SetKey(2, 1.0f, 0.0f, Mathf.Tan(Mathf.Atan2(-point, 1 - alpha)), Mathf.Tan(Mathf.PI));
        
    }
}
