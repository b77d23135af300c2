/*
 * Shows a fading logo, then loads the Kiosk scene after a fixed timeline. Awake binds default
 * keys. Start clears kiosk mode and starts the PreSplashSeq coroutine. That coroutine only sets
 * currentFade and fadeSpeed, and Update applies them to the logo alpha each frame. Action, Jump,
 * Escape or Fire1 skips straight to Kiosk, and R resets bindings and display settings.
 */
using UnityEngine;
using System.Collections;

public class PreSplash : MonoBehaviour {

    private float fadeSpeed;
    private float currentFade;
    private GUITexture guiLogo;
    public GUIText saveMessage;

    void Awake() {
        guiLogo = GetComponent<GUITexture>();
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

    void Start() {
        // Later scenes read JournalKioskMode, for example Options restart and quit.
        PlayerPrefs.SetInt("JournalKioskMode", 0);
        StartCoroutine(PreSplashSeq());
    }

    IEnumerator PreSplashSeq() {
        // Timeline: the logo stays hidden for 4 s, then fades in at 0.05 per second. It reaches
        // the 0.5 cap after 10 s. The value 1 is clamped back to 0.5, and at -0.15 per second the
        // fade out takes about 3.3 s. The message appears at 19 s, and Kiosk loads at 24 s.
        yield return new WaitForSeconds(4.0f);
        currentFade = 0;
        fadeSpeed = 0.05f;
        yield return new WaitForSeconds(10.0f);
        currentFade = 1;
        fadeSpeed = -0.15f;
        yield return new WaitForSeconds(5.0f);
        saveMessage.text = "progress is automatically saved";
        yield return new WaitForSeconds(5.0f);
        Application.LoadLevel("Kiosk");
    }

    void Update() {
        if (cInput.GetKeyDown("Action") || cInput.GetKeyDown("Jump") || Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Fire1") || Input.GetButtonDown("Jump")) {
            Application.LoadLevel("Kiosk");
        }

        // R clears all cInput bindings and the saved volume and display settings, then loads
        // Intro.
        if (Input.GetKeyDown(KeyCode.R)) {
            cInput.Clear();
            PlayerPrefs.DeleteKey("JournalVolume");
            PlayerPrefs.DeleteKey("JournalWidth");
            PlayerPrefs.DeleteKey("JournalHeight");
            PlayerPrefs.DeleteKey("JournalFullscreen");
            Application.LoadLevel("Intro");
        }

        // Alpha is clamped to 0–0.5, so the logo never goes above half opacity.
        currentFade = Mathf.Clamp((currentFade + (fadeSpeed * Time.deltaTime)), 0.0f, 0.5f);
        guiLogo.color = new Color(0.5f, 0.5f, 0.5f, currentFade);
    }
}
