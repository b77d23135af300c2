/*
 * Plays a timed title sequence. All five title objects are faded out instantly, then IntroSequence
 * reveals them in turn with sounds, and a key press returns to Kiosk only after it finishes.
 */
using UnityEngine;
using System.Collections;

public class Ending : MonoBehaviour {
	
	public GameObject titleText1;
	public GameObject titleText2;
	public GameObject titleText3;
	public GameObject titleLogo;
	public GameObject titleText4;
	
	private bool endingDone;
	
	
	
	// Use this for initialization
	void Start () {
		iTween.FadeTo(titleText1, 0.0f, 0.0f);
		iTween.FadeTo(titleText2, 0.0f, 0.0f);
		iTween.FadeTo(titleText3, 0.0f, 0.0f);
		iTween.FadeTo(titleLogo, 0.0f, 0.0f);
		iTween.FadeTo(titleText4, 0.0f, 0.0f);
		StartCoroutine(IntroSequence());
	}
	
	/// <summary>
	/// The waits add up to 25 seconds before endingDone is set. titleText4 starts its 3-second fade
	/// at that moment, so a press can leave while it is still fading in.
	/// </summary>
	IEnumerator IntroSequence()
	{
		yield return new WaitForSeconds(1f);
		// Sound objects are looked up by name, so sndIntro1, sndIntro2 and sndIntro3 must exist
		// with an AudioSource.
		GameObject.Find("sndIntro1").audio.Play();
		iTween.FadeTo(titleText1, 1f, 3);
		yield return new WaitForSeconds(3f);
		iTween.FadeTo(titleText1, 0f, 1);
		yield return new WaitForSeconds(3f);
		GameObject.Find("sndIntro2").audio.Play();
		iTween.FadeTo(titleText2, 1f, 3);
		yield return new WaitForSeconds(3f);
		iTween.FadeTo(titleText2, 0f, 1);
		yield return new WaitForSeconds(3f);
		GameObject.Find("sndIntro3").audio.Play();
		iTween.FadeTo(titleText3, 1f, 3);
		yield return new WaitForSeconds(3f);
		iTween.FadeTo(titleText3, 0f, 1);
		yield return new WaitForSeconds(2f);
		iTween.FadeTo(titleLogo, 1f, 3);
		yield return new WaitForSeconds(4f);
		iTween.FadeTo(titleText4, 1f, 3);
		
		endingDone = true;
		
	}
	// Update is called once per frame
	void Update () {
		if(Input.anyKeyDown || Input.GetButton("Jump") || cInput.GetKeyDown("Action"))
		{
			if(endingDone == true)
			{
				Application.LoadLevel("Kiosk");
			}
		}	
	}
}
