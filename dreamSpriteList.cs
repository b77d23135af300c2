using UnityEngine;

/// <summary>
/// Holds paired sprite and voice arrays for other scripts to read; it has no behaviour of its own.
/// </summary>
public class dreamSpriteList : MonoBehaviour {

    public GameObject[] spriteSet;
    public AudioClip[] voiceSet;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
