/*
 * Rests an object on a rope-deformed bridge, also in the editor. It maps the object's position
 * onto the span between the rope's first and last masses. While strictly inside that span, it
 * applies its weight there and takes its height from the returned point plus offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WalkRope : MonoBehaviour
{
    public GameObject bridge;
    [HideInInspector]
    public MegaRopeDeform mod;
    public float offset;
    public float weight = 1f;

    /// <summary>
    /// LateUpdate places the object after the frame's other updates have moved it.
    /// </summary>
    void LateUpdate()
    {
        if (bridge)
        {
            if (mod == null)
            {
                mod = bridge.GetComponent<MegaRopeDeform>();
            }

            if (mod)
            {
                int axis = (int)mod.axis;
                Vector3 player = transform.position;
                Vector3 point = mod.transform.worldToLocalMatrix.MultiplyPoint(player);
                float alpha = (point[axis] - mod.soft.masses[0].pos.x) / (mod.soft.masses[mod.soft.masses.Count - 1].pos.x - mod.soft.masses[0].pos.x);
                if (alpha > 0f && alpha < 1f)
                {
                    Vector2 final = mod.SetWeight(point[axis], weight);
                    point.y = final.y + offset * 0.01f;
                    transform.position = bridge.transform.localToWorldMatrix.MultiplyPoint(point);
                }
            }
        }
    }

    public void SetPos(MegaRopeDeform mod, float alpha)
    {
        // Stores the position as a percentage, e.g. alpha 0.25 gives 25.
        mod.weightPos = alpha * 100f;
        mod.weight = weight;
    }
}
