/*
 * Hides the reset text at start; clicking this object loads "Main (JS)".
 */
using UnityEngine;

public class Restart_js : MonoBehaviour {

	public GUIText resetText;
	
	void Start () {
		resetText.enabled = false;
	}
	
	void OnMouseDown () {
		Application.LoadLevel("Main (JS)");
	}
}
