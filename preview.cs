using UnityEngine;
using System.Collections;

public class preview : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(TimeOut());
	}
	
	/// <summary>
	/// Moves on to PreSplash after six seconds, unless a key press has already done so.
	/// </summary>
	IEnumerator TimeOut () {
		yield return new WaitForSeconds(6.0f);
		Application.LoadLevel("PreSplash");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown) {
			Application.LoadLevel("PreSplash");
		}
	}
}
