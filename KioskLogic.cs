/*
 * Runs the title or kiosk menu. Awake binds default keys, Start loops a slider, and Update moves a
 * highlight circle over four entries using the Up/Down keys or mouse hover. Action or a left click
 * runs the chosen entry through TriggerMenu. Menu input is read only while
 * GlobalStorage.optionsShowing is false, and the Options component sets that flag while its panels
 * are open. A half-second optionTimeout after each trigger stops a second trigger.
 */
using UnityEngine;

public class KioskLogic : MonoBehaviour {

    public GameObject slider;
    public GameObject menuCircle;
    public LayerMask optionsButtons;
    public GameObject optionsCamera;

    private float introCounter = 0;

    /// <summary>
    /// Set to 0.5 by TriggerMenu and counted down in Update. Triggers are blocked until it reaches
    /// 0. It only counts down while options are hidden, so time spent in the options panels does
    /// not use it up.
    /// </summary>
    private float optionTimeout = 0;
    /// <summary>
    /// The selected entry, kept between 0 and 3: 0 new game, 1 continue, 2 options, 3 quit.
    /// </summary>
    private int menuItem = 0;
    /// <summary>
    /// The entry the circle was last moved to. It starts at 0, so selecting entry 0 first plays no
    /// sound and moves nothing.
    /// </summary>
    private int previousMenuItem = 0;
    private bool optionsShowing;

    /// <summary>
    /// Total seconds spent on this screen, used for the timed achievement message.
    /// </summary>
    private float sillyTimer;

    /// <summary>
    /// Defines the default bindings only when "Left" has none yet, so saved custom bindings are
    /// kept. On OSXPlayer the joystick button numbers differ from other platforms.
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


    void Start() {
        GlobalStorage.optionsShowing = false;
        // Slides the slider object to x = -110 over 45 seconds at constant speed and loops the
        // move forever.
        iTween.MoveTo(slider,iTween.Hash("x",-110f,"time",45,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
    }


	void Update () {
        //silly achievement trigger
        sillyTimer += Time.deltaTime;
        // Every 600 seconds (ten minutes), the timer resets and the SteamWorks object, if found,
        // is sent an achievement message.
        if (sillyTimer > 600) {
            sillyTimer = 0;
            GameObject steam = GameObject.Find("SteamWorks");
            if (steam != null) {
                steam.SendMessage("TriggerAchievement", "journal_attract", SendMessageOptions.DontRequireReceiver);
            }
        }
        // While the options panel is open, keys and mouse are ignored here, so the two menus do
        // not both react to input.
        if (GlobalStorage.optionsShowing == false) {
            if (optionTimeout > 0) {
                optionTimeout-=Time.deltaTime;
            }

            if (cInput.GetKeyDown("Action") && optionTimeout <= 0) {
                TriggerMenu(menuItem);
            }

            if (cInput.GetKeyDown("Down")) {
                menuItem++;
                // Clamping stops at the ends instead of wrapping. For example, Down on entry 3
                // gives 4, which clamps back to 3, and UpdateCirclePos then does nothing.
                menuItem = Mathf.Clamp(menuItem,0,3);
                UpdateCirclePos(menuItem);
            }

            if (cInput.GetKeyDown("Up")) {
                menuItem--;
                menuItem = Mathf.Clamp(menuItem, 0, 3);
                UpdateCirclePos(menuItem);
            }

            // The ray is limited to 100 units and the optionsButtons layers. Hovering over a named
            // label selects that entry, so mouse and keys share menuItem.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100, optionsButtons)) {
                switch (hit.collider.name) {
                    case "textNewGame":
                        menuItem = 0;
                        UpdateCirclePos(menuItem);
                        break;
                    case "textContinue":
                        menuItem = 1;
                        UpdateCirclePos(menuItem);
                        break;
                    case "textOptions":
                        menuItem = 2;
                        UpdateCirclePos(menuItem);
                        break;
                    case "textQuit":
                        menuItem = 3;
                        UpdateCirclePos(menuItem);
                        break;
                }
                // A click counts only while the pointer is over one of the labels.
                if (Input.GetMouseButtonDown(0) && optionTimeout <= 0) {
                    TriggerMenu(menuItem);
                }
            }

        }
	}

    /// <summary>
    /// Moves only when the entry changes: it plays the click sound and stops any running tween on
    /// the circle before starting a new one. Entry y positions go -2.65, -3.4, -4.2, -4.95. Any
    /// value outside 0–3 still updates previousMenuItem but leaves the circle where it is.
    /// </summary>
    void UpdateCirclePos (int newItem) {
        if (newItem != previousMenuItem) {
            gameObject.audio.Play();
            iTween.Stop(menuCircle);
            switch (newItem) {
                case 0:
                    iTween.MoveTo(menuCircle, iTween.Hash("position", new Vector3(5.66f, -2.65f, -4f), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                    break;
                case 1:
                    iTween.MoveTo(menuCircle, iTween.Hash("position", new Vector3(5.66f, -3.4f, -4f), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                    break;
                case 2:
                    iTween.MoveTo(menuCircle, iTween.Hash("position", new Vector3(5.66f, -4.2f, -4f), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                    break;
                case 3:
                    iTween.MoveTo(menuCircle, iTween.Hash("position", new Vector3(5.66f, -4.95f, -4f), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                    break;

            }
            previousMenuItem = newItem;
        }


    }

    void TriggerMenu(int currentItem) {
        // Starts the half-second block before the switch, so it applies even when Continue finds
        // no save and nothing happens.
        optionTimeout = 0.5f;
        // This switches on the field menuItem, not the currentItem parameter; item 0 starts a new
        // game and item 1 continues.
        switch (menuItem) {
            case 0:
                PlayerPrefs.SetInt("NewGame", 1);
                Application.LoadLevel("Intro");
                break;
            case 1:
                // The save file is looked up by a relative path. Without it, Continue does
                // nothing.
                if (System.IO.File.Exists("JournalSave.sav")) {
                    PlayerPrefs.SetInt("NewGame", 0);
                    Application.LoadLevel("Room");
                }
                break;
            case 2:
                optionsCamera.SendMessage("ShowTitleOptions");
                break;
            case 3:
                Application.Quit();
                break;
        }

    }
}
