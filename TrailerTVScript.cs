using UnityEngine;

public class TrailerTVScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only z changes; x and y stay put. Linear easing gives constant speed over 8 seconds.
		iTween.MoveTo(gameObject, iTween.Hash("z", 0.3, "time" ,8, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
