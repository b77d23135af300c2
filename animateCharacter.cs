/*
 * Swaps the renderer's main texture between frameA and frameB each time more than 0.2 seconds of
 * frame time has passed.
 */
using UnityEngine;
//Takes the current renderer and alternates its textures

public class animateCharacter : MonoBehaviour {
	
	public Texture frameA;
	public Texture frameB;
	
	private float frameRate = 0.2f;
	private bool flipped;
	private float frameTimer;
	
	void Start () {
	}
	
	void Update () {
		frameTimer += Time.deltaTime;
		
		if(frameTimer > frameRate){
			// Any time past frameRate is dropped.
			frameTimer = 0;
			flipped = !flipped;
			
			if(flipped) GetComponent<Renderer>().material.mainTexture = frameA;
			else GetComponent<Renderer>().material.mainTexture = frameB;
		}
	}
}
