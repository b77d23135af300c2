/*
 * Plays the intro titles and then loads the Room scene. Awake binds default keys. Start hides the
 * three texts and starts SplashSequence, which shows each one in turn with its sound, fade and
 * slow scale-up. Action skips straight to Room.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

    public GameObject titleText1;
    public GameObject titleText2;
    public GameObject titleText3;

    /// <summary>
    /// Bindings are defined only when "Left" has none, so any saved bindings are kept.
    /// </summary>
    void Awake() {
        if (cInput.IsKeyDefined("Left") == false) {
            if (Application.platform == RuntimePlatform.OSXPlayer) {
                cInput.SetKey("Left", "LeftArrow", "Joy1 Axis 1-");
                cInput.SetKey("Right", "RightArrow", "Joy1 Axis 1+");
                cInput.SetKey("Jump", "UpArrow", "JoystickButton17");
                cInput.SetKey("Action", "Space", "JoystickButton16");
                cInput.SetKey("RestartRoom", "Z", "JoystickButton9");
                cInput.SetKey("Options", "Escape", "JoystickButton10");
                cInput.SetKey("Up", "UpArrow", "Joy1 Axis 2-");
                cInput.SetKey("Down", "DownArrow", "Joy1 Axis 2+");
                //defining axis
                cInput.SetAxis("Movement", "Left", "Right");
            }
            else {
                cInput.SetKey("Left", "LeftArrow", "Joy1 Axis 1-");
                cInput.SetKey("Right", "RightArrow", "Joy1 Axis 1+");
                cInput.SetKey("Jump", "UpArrow", "JoystickButton0");
                cInput.SetKey("Action", "Space", "JoystickButton1");
                cInput.SetKey("RestartRoom", "Z", "JoystickButton6");
                cInput.SetKey("Options", "Escape", "JoystickButton7");
                cInput.SetKey("Up", "UpArrow", "Joy1 Axis 2-");
                cInput.SetKey("Down", "DownArrow", "Joy1 Axis 2+");
                //defining axis
                cInput.SetAxis("Movement", "Left", "Right");
            }
        }
    }

	// Use this for initialization
	void Start () {
        titleText1.guiText.enabled = false;
        titleText2.guiText.enabled = false;
        titleText3.guiText.enabled = false;
	    StartCoroutine(SplashSequence());
	}

    IEnumerator SplashSequence() {
        // Sets each text fully transparent right away, so enabling them later does not flash them
        // at full opacity.
        iTween.FadeTo(titleText1,0,0);
        iTween.FadeTo(titleText2,0,0);
        iTween.FadeTo(titleText3,0,0);
        yield return new WaitForSeconds(1.0f);
        titleText1.guiText.enabled = true;
        titleText2.guiText.enabled = true;
        titleText3.guiText.enabled = true;
        // The sounds are found by object name, so those names must exist in the scene.
        GameObject.Find("sndIntro1").audio.Play();
        iTween.FadeTo(titleText1,1,3);
        // The scale-up lasts 6 s, so it keeps going through the fade-out.
        iTween.ScaleBy(titleText1,new Vector3(1.1f,1.1f,1.1f),6);
        // Timeline: text 1 at 1 s, fading out at 4 s. Text 2 at 7 s, out at 10 s. Text 3 at 13 s,
        // out at 16 s. Room loads at 18 s.
        yield return new WaitForSeconds(3.0f);
        iTween.FadeTo(titleText1,0,1);
        yield return new WaitForSeconds(3.0f);
        GameObject.Find("sndIntro2").audio.Play();
        iTween.FadeTo(titleText2,1,3);
        iTween.ScaleBy(titleText2,new Vector3(1.1f,1.1f,1.1f),6);
        yield return new WaitForSeconds(3.0f);
        iTween.FadeTo(titleText2,0,1);
        yield return new WaitForSeconds(3.0f);
        GameObject.Find("sndIntro3").audio.Play();
        iTween.FadeTo(titleText3,1,3);
        iTween.ScaleBy(titleText3,new Vector3(1.1f,1.1f,1.1f),6);
        yield return new WaitForSeconds(3.0f);
        iTween.FadeTo(titleText3,0,1);
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel("Room");
    }

    void Update() {
        if (cInput.GetKeyDown("Action")) {
            Application.LoadLevel("Room");
        }
    }
}
