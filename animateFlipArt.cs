/*
 * While flipping is true, switches the renderer's main texture between frameA and frameB every 0.2
 * s. StopFlipping keeps whichever frame is showing.
 */
using UnityEngine;

public class animateFlipArt : MonoBehaviour {

    public bool flipping = true;

    public Texture frameA;
    public Texture frameB;

    private bool flipped;
    private float frameTimer;
    private float frameRate = 0.2f;

    // Use this for initialization
    void Start () {
	
	}

    public void StartFlipping() {
        flipping = true;
    }

    public void StopFlipping() {
        flipping = false;
    }

    // Update is called once per frame
    void Update () {
        if (flipping) {
            frameTimer += Time.deltaTime;
            // The timer resets to 0, not by subtracting frameRate. The first switch shows frameA.
            if (frameTimer > frameRate) {
                frameTimer = 0;
                flipped = !flipped;
                if (flipped) {
                    renderer.material.mainTexture = frameA;
                }
                else {
                    renderer.material.mainTexture = frameB;
                }
            }
        }
	}
}
