/*
 * Opens the book: TriggerBookCover turns BookCover half a turn about X while nudging it down and
 * back over two seconds, then starts sndBGM.
 */
using UnityEngine;

public class mainCamera : MonoBehaviour {

	public GameObject whiteScreen;
	private GUITexture whiteTexture;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void TriggerBookCover () {
		iTween.RotateBy(GameObject.Find("BookCover"), iTween.Hash("amount", new Vector3(-0.5f, 0.0f, 0.0f), "time", 2.0f));
		iTween.MoveBy(GameObject.Find("BookCover"), iTween.Hash("amount", new Vector3(0.0f, -0.01f, -0.05f), "time", 2.0f));
		GameObject.Find("sndBGM").audio.Play();
	}
}
