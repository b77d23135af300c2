using UnityEngine;

/// <summary>
/// Scrolls the renderer's main texture along u every frame while u is on.
/// </summary>
public class animateUVs : MonoBehaviour {

    public bool u = false;
    public float uRate = 0.5f;

    // Update is called once per frame
    void Update () {
        if (u) {
            Vector2 offset = renderer.material.mainTextureOffset;
            offset.x = (offset.x + uRate * Time.deltaTime) % 1.0f;
            renderer.material.mainTextureOffset = offset;
        }
	}
}
