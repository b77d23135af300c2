/*
 * Runs the game on the player object. Awake binds default controls, and Start plays the intro,
 * restores the save and opens the bedroom. Each frame, Update handles the kiosk idle timer, input
 * mode, room restart, background flicker and player control. Walking, animation and footsteps
 * depend on the integer GameState. Rooms change by destroying the current room component and
 * adding a new one by class name, and each change is saved through dialogEngine. Day progress
 * lives in the static GlobalStorage table through SetGlobalVariable and GetGlobalVariable. The
 * public methods switch modes by setting GameState and tweening camera3D.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLogic : MonoBehaviour
{
    private const int startingDayNumber = 1;

    private enum gameStates
    {
        Playable,
        DialogText,
        DialogChoice,

    }
    private enum characters
    {
        None,
        Player,
        Mother,
        Keeper,
        Elena,
    }

    public GameObject levelPlane;
    public GameObject levelPlaneB;
    /// <summary>
    /// True while the current background has a "B" variant. Update then swaps levelPlane and
    /// levelPlaneB, and alternatePlaneTimer counts toward each 0.15 s swap.
    /// </summary>
    private bool alternatePlane = false;
    private float alternatePlaneTimer = 0.0f;

    private string currentLevel;
    private Vector3 currentVector;

    public Texture2D FlipTexture;

    public RenderTexture CurrentRenderTexture;
    public MegaPageFlip flipObject;

    private Hashtable globalVariables = new Hashtable();

    /// <summary>
    /// Integer mode read by Update and the trigger handlers: 0 walking, 1 dialog text, 2 dialog
    /// choice, 3 journal, 4 set inside LoadLevel, 5 dream theatre, 6 menu, 7 escape. Only state 0
    /// with the options menu closed gives the player control.
    /// </summary>
    public int GameState = 0;
    private Vector3 normalCamPos;
    private Vector3 normalCamRot;

    public GameObject theatreCam;
    public GameObject deskCam;
    public GameObject camera3D;
    public GameObject firstEscapeCam;

    public GameObject escapeSystem;
    public GameObject dreamEngine;

    public GameObject playerSprite;
    public tk2dAnimatedSprite playerAnimation;
    private Vector3 playerSize;
    private Vector3 respawnPoint;

    private CharacterController controller;
    private float playerScale;
    private CharacterMotor playerMotor;
    public LayerMask theatrePlaneLayer;

    public GameObject theatreCursor;

    public GameObject UpArrow;
    public GameObject arrowUpKey;

    public bool keyboardMode;

    /// <summary>
    /// X position the player object is pinned to every frame, taken from where it starts. Any X
    /// from a start position or from movement is overwritten on the next Update.
    /// </summary>
    private float lockXPos;

    public GameObject blankJournal;
    /// <summary>
    /// Seconds spent in the journal state. Closing needs more than 0.2 s, so an Action release
    /// right after opening does not shut the journal at once.
    /// </summary>
    private float journalTimeOut = 0.0f;


    public GUITexture kioskBG;
    public GUIText kioskMessage;
    private float kioskTimer = 0;
    public bool kioskEnabled;

    public GUIText debugText;
    public GameObject dialogEngine;
    public GameObject whiteScreen;

    private GUITexture whiteTexture;

    /// <summary>
    /// Records whether the footstep sound was started, so Play and Stop are called once per change
    /// instead of every frame.
    /// </summary>
    private bool footstepsPlaying = false;
    private int footstepsType;

    /// <summary>
    /// Cool-down set by ExitDialog and counted down in Update. EnterDialog is ignored while it is
    /// above zero.
    /// </summary>
    private float conversationTimeout = 0.0f;

    public GameObject[] paperParticlePrefabs;

    public GameObject rainTint;
    public ParticleSystem rainEffect;

    public MegaModifyObject PageFlipModifier;

    /// <summary>
    /// Defaults are written only when no "Left" binding exists yet, so bindings that are already
    /// defined are kept. Both branches map the same actions and differ only in joystick button
    /// numbers.
    /// </summary>
    void Awake()
    {
        //bind default controls, Mac OS X uses different joystick buttons
        if (!cInput.IsKeyDefined("Left"))
        {

            if (Application.platform == RuntimePlatform.OSXPlayer)
            {
                cInput.SetKey("Left", "LeftArrow", "Joy1 Axis 1-");
                cInput.SetKey("Right", "RightArrow", "Joy1 Axis 1+");
                cInput.SetKey("Jump", "UpArrow", "JoystickButton17");
                cInput.SetKey("Action", "Space", "JoystickButton16");
                cInput.SetKey("RestartRoom", "Z", "JoystickButton9");
                cInput.SetKey("Options", "Escape", "JoystickButton10");
                cInput.SetKey("Up", "UpArrow", "Joy1 Axis 2-");
                cInput.SetKey("Down", "DownArrow", "Joy1 Axis 2+");
                cInput.SetAxis("Movement", "Left", "Right");

            }
            else
            {
                cInput.SetKey("Left", "LeftArrow", "Joy1 Axis 1-");
                cInput.SetKey("Right", "RightArrow", "Joy1 Axis 1+");
                cInput.SetKey("Jump", "UpArrow", "JoystickButton0");
                cInput.SetKey("Action", "Space", "JoystickButton1");
                cInput.SetKey("RestartRoom", "Z", "JoystickButton6");
                cInput.SetKey("Options", "Escape", "JoystickButton7");
                cInput.SetKey("Up", "UpArrow", "Joy1 Axis 2-");
                cInput.SetKey("Down", "DownArrow", "Joy1 Axis 2+");
                cInput.SetAxis("Movement", "Left", "Right");
            }
        }
    }

    /// <summary>
    /// Day flags get defaults before LoadGame so a saved game can overwrite them. Desk props then
    /// follow the resulting day, the bedroom opens without a page flip, and the camera starts close
    /// in and eases back to its scene pose before TriggerBookCover.
    /// </summary>
    void Start()
    {
        kioskBG.enabled = false;
        kioskMessage.enabled = false;
        if (PlayerPrefs.GetInt("JournalKioskMode", 0) == 1)
            kioskEnabled = true;



        Screen.showCursor = false;
        // The defaults must exist before anything reads them, because GetGlobalVariable unboxes
        // and cannot handle a missing key.
        SetGlobalVariable("day1done", 0);
        SetGlobalVariable("day2done", 0);
        SetGlobalVariable("day3done", 0);
        SetGlobalVariable("day4done", 0);
        SetGlobalVariable("day5done", 0);
        SetGlobalVariable("Day5Escape", 0);
        SetGlobalVariable("gameDay", startingDayNumber);


        // FadeInWhite shows the overlay and tweens it to transparent over 2 s, then HideFade
        // disables it.
        whiteTexture = whiteScreen.GetComponent<GUITexture>();
        FadeInWhite(2.0f);

        //load game
        if (PlayerPrefs.GetInt("NewGame", 0) == 0 && PlayerPrefs.GetInt("JournalKioskMode", 0) == 0)
        {
            // Loading runs only when the NewGame flag is 0 and kiosk mode is off. It comes before
            // UpdateDeskExtras, so the desk follows whatever gameDay is in place afterwards.
            dialogEngine.SendMessage("LoadGame");
        }
        else
        {
            // A new game skips loading and clears the flag, so a later start loads the save again.
            PlayerPrefs.SetInt("NewGame", 0);
        }
        UpdateDeskExtras();

        //set up level
        lockXPos = transform.position.x;

        // Opens the first room without a flip. The delayed ValueTo below plays the page turn on
        // its own, driving SetFlipLevel from 0 to 100 over 2 s after a 5.5 s wait.
        LoadLevelNoFlip("roomBedroom", new Vector3(-1f, -0.6f, 0.0f));

        //start up animation
        iTween.ValueTo(this.gameObject,
                               iTween.Hash("from", 0f,
                                  "to", 100f,
                                  "time", 2f,
                                  "delay", 5.5f,
                                  "onupdate", "SetFlipLevel"));

        controller = GetComponent<CharacterController>();

        playerMotor = GetComponent<CharacterMotor>();

        // The resting scale is read here. MagnifyPlayer and the facing flip in Update multiply
        // playerSize, so it must be captured before any magnification.
        playerScale = playerSprite.transform.localScale.x;
        playerSize = playerSprite.transform.localScale;

        UpArrow.renderer.enabled = false;
        arrowUpKey.renderer.enabled = false;

        blankJournal.SendMessage("HideJournal");

        // The camera's scene pose is saved, then the camera snaps to a close shot and tweens back
        // over 4 s after a 1.5 s wait. When the rotation tween completes, it calls
        // TriggerBookCover.
        Vector3 oldLoc = Camera.main.transform.position;
        Vector3 oldRot = Camera.main.transform.eulerAngles;

        Camera.main.transform.localPosition = new Vector3(-0.9594598f, 2.572229f, -0.8944013f);
        Camera.main.transform.localEulerAngles = new Vector3(-2.71623f, 90.95327f, 0.6141133f);

        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", oldLoc, "time", 4f, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCubic));

        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("rotation", oldRot, "time", 4f, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "TriggerBookCover", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Updates shared timers and flags first, then gates control, then does the per-state work
    /// unless the options menu is open.
    /// </summary>
    void Update()
    {
        if (conversationTimeout > 0)
            conversationTimeout -= Time.deltaTime;


        // The kiosk idle timer only advances while walking or in dialog text, so time in the
        // journal, a dream or the escape never restarts the game.
        if (GameState == 0 || GameState == 1)
        {
            if (kioskEnabled)
            {
                //Check kiosk timer
                kioskTimer += Time.deltaTime;
                // After 90 idle seconds the Kiosk scene loads. From 70 s the countdown shows; for
                // example, kioskTimer 75.4 gives 90 - 75.4 = 14.6, which the "##" format prints as
                // 15.
                if (kioskTimer > 90)
                    Application.LoadLevel("Kiosk");

                if (kioskTimer > 70)
                {

                    kioskMessage.text = "No Movement Detected" + '\n' + "Restarting in" + '\n' + (90 - kioskTimer).ToString("##") + " seconds";
                    kioskBG.enabled = true;
                    kioskMessage.enabled = true;
                }

                if (kioskTimer <= 70)
                {
                    kioskBG.enabled = false;
                    kioskMessage.enabled = false;
                }

                // Movement past 0.1, or Action or Jump held, counts as activity and resets the
                // timer to zero.
                if (cInput.GetAxisRaw("Movement") > 0.1f || cInput.GetAxisRaw("Movement") < -0.1f || cInput.GetKey("Action") || cInput.GetKey("Jump"))
                    kioskTimer = 0.0f;

            }
        }


        // Only clear movement beyond ±0.5 updates keyboardMode: held arrow keys mean keyboard, and
        // otherwise the input came through the joystick axis. OnTriggerEnter uses this to choose
        // which up prompt to show.
        if (cInput.GetAxisRaw("Movement") > 0.5f || cInput.GetAxisRaw("Movement") < -0.5f)
        {
            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow))
                keyboardMode = true;
            else
                keyboardMode = false;
        }

        // Reloads the current room at its stored start position, with the page flip of LoadLevel.
        if (cInput.GetKeyDown("RestartRoom"))
            LoadLevel(currentLevel, currentVector);


        if (Input.GetKeyDown(KeyCode.P))
        {
            // Random.Range with ints excludes the upper bound, so names run from 100000 to 999998.
            int screenshotName = UnityEngine.Random.Range(100000, 999999);
            string screenshotString = screenshotName.ToString();
            Application.CaptureScreenshot("JournalScreenshot-" + screenshotString + ".png");

        }



        //keep levels centered
        transform.position = new Vector3(lockXPos, transform.position.y, transform.position.z);
        // The up-arrow prompt follows the player only in Z and keeps its own X and Y.
        UpArrow.transform.position = new Vector3(UpArrow.transform.position.x, UpArrow.transform.position.y, transform.position.z);

        if (alternatePlane == true)
        {
            alternatePlaneTimer += Time.deltaTime;
            // Every 0.15 s the visible plane swaps, so A and B each show for 0.15 s in turn.
            if (alternatePlaneTimer > 0.15f)
            {
                alternatePlaneTimer = 0.0f;
                if (levelPlane.renderer.enabled)
                {
                    levelPlane.renderer.enabled = false;
                    levelPlaneB.renderer.enabled = true;
                }
                else
                {
                    levelPlane.renderer.enabled = true;
                    levelPlaneB.renderer.enabled = false;
                }
            }
        }

        // Control is granted only in state 0 with options closed. Any canControl set elsewhere is
        // overridden here on the next frame.
        if (GameState == 0 && GlobalStorage.optionsShowing == false)
            playerMotor.canControl = true;
        else
            playerMotor.canControl = false;


        if (GlobalStorage.optionsShowing == false)
        {
            // No per-state work runs while the options menu is open, so animation and footsteps
            // keep their last state.
            switch (GameState)
            {
                // Facing is the sign of the sprite's X scale. Pressing left while facing right
                // sets X to -playerSize.x * playerMagnify, and pressing right flips it back, so
                // magnification survives a turn.
                case 0:
                    //levels
                    //check direction player is facing
                    if (playerSprite.transform.localScale.x > 0.0f && cInput.GetAxisRaw("Movement") < -0.5f)
                    {
                        playerSprite.transform.localScale = new Vector3(-playerSize.x * playerMagnify, playerSprite.transform.localScale.y, playerSprite.transform.localScale.z);
                    }

                    if (playerSprite.transform.localScale.x < 0.0f && cInput.GetAxisRaw("Movement") > 0.5f)
                    {
                        playerSprite.transform.localScale = new Vector3(playerSize.x * playerMagnify, playerSprite.transform.localScale.y, playerSprite.transform.localScale.z);
                    }

                    // In the air Walk plays even without input. On the ground, the ±0.5 threshold
                    // chooses Walk or Idle. The IsPlaying checks stop a clip from restarting every
                    // frame.
                    if (!playerMotor.grounded)
                    {
                        if (!playerAnimation.IsPlaying("Walk"))
                            playerAnimation.Play("Walk");
                    }
                    else
                    {
                        if (cInput.GetAxisRaw("Movement") > 0.5f || cInput.GetAxisRaw("Movement") < -0.5f)
                        {
                            if (!playerAnimation.IsPlaying("Walk"))
                                playerAnimation.Play("Walk");
                        }
                        else
                        {
                            if (!playerAnimation.IsPlaying("Idle"))
                                playerAnimation.Play("Idle");
                        }
                    }

                    // Footsteps play only while moving and grounded; leaving the ground or letting
                    // go stops them.
                    if (cInput.GetAxisRaw("Movement") > 0.5f || cInput.GetAxisRaw("Movement") < -0.5f)
                    {
                        if (playerMotor.grounded)
                        {
                            if (!footstepsPlaying)
                            {
                                footstepsPlaying = true;
                                GameObject.Find("sndFootsteps").audio.Play();
                            }
                        }
                        else
                        {
                            if (footstepsPlaying)
                            {
                                footstepsPlaying = false;
                                GameObject.Find("sndFootsteps").audio.Stop();
                            }
                        }
                    }
                    else
                    {
                        if (footstepsPlaying)
                        {
                            footstepsPlaying = false;
                            GameObject.Find("sndFootsteps").audio.Stop();
                        }
                    }

                    break;
                // Dialog text silences footsteps and idles the player on every frame, which also
                // covers a dialog that starts mid-step.
                case 1:
                    //dialog-text
                    footstepsPlaying = false;
                    GameObject.Find("sndFootsteps").audio.Stop();
                    if (!playerAnimation.IsPlaying("Idle"))
                        playerAnimation.Play("Idle");

                    break;
                case 2:
                    //dialog-choice
                    break;
                // Action release closes the journal after the 0.2 s guard; Right and Left page
                // forward and back.
                case 3:
                    //journal
                    journalTimeOut += Time.deltaTime;
                    if (cInput.GetKeyUp("Action") && journalTimeOut > 0.2f)
                    {
                        journalTimeOut = 0.0f;
                        HideJournal();
                    }

                    if (cInput.GetKeyDown("Right"))
                    {
                        blankJournal.SendMessage("Forward");
                    }

                    if (cInput.GetKeyDown("Left"))
                        blankJournal.SendMessage("Back");

                    break;

                // Theatre and menu need no per-frame work here, since the camera moves by tween
                // and dream playback is handed to dreamEngine.
                case 5:
                    //theatre

                    break;

                case 6:
                    //menu
                    break;
            }
        }

    }

    /// <summary>
    /// Triggers are told apart by name. SendMessage reaches every component on this object,
    /// including the room component that LoadLevel adds. DontRequireReceiver keeps it from raising
    /// an error when nothing handles the exit. triggerRespawn puts the player back at the current
    /// room's start point.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        switch (other.name)
        {
            case "triggerLeftExit":
                SendMessage("ExitLeft", SendMessageOptions.DontRequireReceiver);
                break;
            case "triggerRightExit":
                SendMessage("ExitRight", SendMessageOptions.DontRequireReceiver);
                break;
			
			case "triggerRespawn":
				MovePlayer(respawnPoint);
				break;
		}

        // PopupArrows passes names that start with "trigger" apart from the two exits,
        // "triggerRespawn" included. keyboardMode then chooses between the key image and the plain
        // arrow.
        if (PopupArrows(other.name) == true)
        {
            if (keyboardMode)
            {
                arrowUpKey.renderer.enabled = true;
                UpArrow.renderer.enabled = false;
            }
            else
            {
                arrowUpKey.renderer.enabled = false;
                UpArrow.renderer.enabled = true;
            }
        }
    }

    /// <summary>
    /// Leaving any trigger hides both prompts, including an exit that never showed one.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        UpArrow.renderer.enabled = false;
        arrowUpKey.renderer.enabled = false;
    }

    /// <summary>
    /// Staying in an exit re-sends it on each physics step in state 0. So a player who entered an
    /// exit during another state still leaves once walking resumes.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (GameState == 0)
        {
            switch (other.name)
            {
                case "triggerLeftExit":
                    SendMessage("ExitLeft", SendMessageOptions.DontRequireReceiver);
                    break;
                case "triggerRightExit":
                    SendMessage("ExitRight", SendMessageOptions.DontRequireReceiver);
                    break;
            }
        }
    }

    /// <summary>
    /// Target of the intro rotation tween's oncomplete. It moves the object named BookCover by a
    /// fixed rotation and offset over 2 s.
    /// </summary>
    public void TriggerBookCover()
    {
        iTween.RotateBy(GameObject.Find("BookCover"), iTween.Hash("amount", new Vector3(-0.5f, 0.0f, 0.0f), "time", 2.0f));
        iTween.MoveBy(GameObject.Find("BookCover"), iTween.Hash("amount", new Vector3(0.0f, -0.01f, -0.05f), "time", 2.0f));
    }

    /// <summary>
    /// The current size factor, which Update multiplies into the facing flip so that turning keeps
    /// the size.
    /// </summary>
    private float playerMagnify = 1.0f;
    /// <summary>
    /// Scales the sprite uniformly and the sideways speed cap with it; for example, newScale 2
    /// gives a cap of 8. X is set from the positive playerSize, so the sprite faces right until the
    /// next left input. ChangeBackground resets the factor to 1.
    /// </summary>
    public void MagnifyPlayer(float newScale)
    {

        playerMagnify = newScale;
        playerSprite.transform.localScale = playerSize * newScale;
        playerMotor.movement.maxSidewaysSpeed = 4 * playerMagnify;

    }

    /// <summary>
    /// Writes to the static GlobalStorage table, so values persist across scene loads. Stored ints
    /// are boxed and never null, so an existing key goes to the assignment branch.
    /// </summary>
    public void SetGlobalVariable(string variableName, int variableValue)
    {
        if (GlobalStorage.globalVariables[variableName] == null)
        {
            GlobalStorage.globalVariables.Add(variableName, variableValue);
        }
        else
        {
            GlobalStorage.globalVariables[variableName] = variableValue;
        }

    }

    /// <summary>
    /// Unboxes the stored value, so the key must have been set first; Start seeds the day keys for
    /// this reason.
    /// </summary>
    public int GetGlobalVariable(string variableName)
    {
        return (int)GlobalStorage.globalVariables[variableName];
    }

    /// <summary>
    /// Flips the saved kiosk flag and the live kioskEnabled together. It then shows a status line
    /// that DelayedKioskTextHide turns off after 3 s.
    /// </summary>
    void ToggleKioskMode()
    {
        if (PlayerPrefs.GetInt("JournalKioskMode", 0) == 1)
        {
            kioskEnabled = false;
            PlayerPrefs.SetInt("JournalKioskMode", 0);
            debugText.text = "Kiosk Mode Disabled";
            debugText.enabled = true;
            StartCoroutine(DelayedKioskTextHide());
        }
        else
        {
            kioskEnabled = true;
            PlayerPrefs.SetInt("JournalKioskMode", 1);
            debugText.text = "Kiosk Mode Enabled";
            debugText.enabled = true;
            StartCoroutine(DelayedKioskTextHide());
        }
    }

    IEnumerator DelayedKioskTextHide()
    {
        yield return new WaitForSeconds(3.0f);
        debugText.enabled = false;
    }

    /// <summary>
    /// Marks a day as finished in the global table; Day2Done to Day5Done do the same with their own
    /// keys.
    /// </summary>
    public void Day1Done()
    {
        SetGlobalVariable("day1done", 1);
        Debug.Log("Day 1 done");
    }

    public void Day2Done()
    {
        SetGlobalVariable("day2done", 1);
        Debug.Log("Day 2 done");
    }

    public void Day3Done()
    {
        SetGlobalVariable("day3done", 1);
        Debug.Log("Day 3 done");
    }

    public void Day4Done()
    {
        SetGlobalVariable("day4done", 1);
        Debug.Log("Day 4 done");
    }

    public void Day5Done()
    {
        SetGlobalVariable("day5done", 1);
        Debug.Log("Day 5 done");
    }

    /// <summary>
    /// Enters the theatre state, which removes player control, moves camera3D to theatreCam over 5
    /// s and passes the number to dreamEngine. For numbers below 5 an achievement id is built, such
    /// as "journal_day3done" for 3. It is sent only if a SteamWorks object exists.
    /// </summary>
    public void PlayDream(int dreamNumber)
    {
        GameState = 5;
        iTween.MoveTo(camera3D, iTween.Hash("position", theatreCam.transform, "time", 5.0f));
        iTween.RotateTo(camera3D, iTween.Hash("rotation", theatreCam.transform, "time", 5));
        dreamEngine.SendMessage("StartDream", dreamNumber, SendMessageOptions.DontRequireReceiver);

        //steam achievements
        if (dreamNumber < 5)
        {
            GameObject steamWorks = GameObject.Find("SteamWorks");

            if (steamWorks != null)
            {
                steamWorks.SendMessage("TriggerAchievement", "journal_day" + dreamNumber.ToString() + "done", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// gameDay is stored before UpdateDeskExtras so the desk shows the new day's props. The bedroom
    /// then loads without a flip while camera3D returns to deskCam.
    /// </summary>
    public void PlayDay(int dayNumber)
    {
        GameState = 0;
        SetGlobalVariable("gameDay", dayNumber);
        UpdateDeskExtras();
        LoadLevelNoFlip("roomBedroom", new Vector3(-1f, -0.6f, 0.0f));
        iTween.MoveTo(camera3D, iTween.Hash("position", deskCam.transform, "time", 5.0f));
        iTween.RotateTo(camera3D, iTween.Hash("rotation", deskCam.transform, "time", 5.0f));
    }

    /// <summary>
    /// State 7 has no case in Update and is not 0, so the player stays without control while the
    /// escape system runs. Day5Escape records that the escape began.
    /// </summary>
    public void PlayBreakout()
    {
        SetGlobalVariable("Day5Escape", 1);
        GameState = 7;
        escapeSystem.SetActive(true);
        iTween.MoveTo(camera3D, iTween.Hash("position", firstEscapeCam.transform, "time", 5.0f));
        iTween.RotateTo(camera3D, iTween.Hash("rotation", firstEscapeCam.transform, "time", 5.0f));
    }


    /// <summary>
    /// Goes back to walking in the final bedroom and switches the escape system off. After 4 s,
    /// ClearHardSubs blanks both subtitle texts and hides their backing.
    /// </summary>
    public void PlayFinalRoom()
    {
        GameState = 0;
        LoadLevelNoFlip("roomFinalBedroom", new Vector3(-1f, -0.6f, 0.0f));
        iTween.MoveTo(camera3D, iTween.Hash("position", deskCam.transform, "time", 5.0f));
        iTween.RotateTo(camera3D, iTween.Hash("rotation", deskCam.transform, "time", 5.0f));
        escapeSystem.SetActive(false);
        StartCoroutine(ClearHardSubs());
    }

    IEnumerator ClearHardSubs()
    {
        yield return new WaitForSeconds(4.0f);
        TextMesh hardSubs = GameObject.Find("hardsubs").GetComponent<TextMesh>();
        TextMesh hardSubsDrop = GameObject.Find("hardsubsDrop").GetComponent<TextMesh>();
        GameObject hardSubsBG = GameObject.Find("subBG");
        hardSubsBG.renderer.enabled = false;
        hardSubs.text = string.Empty;
        hardSubsDrop.text = string.Empty;
    }

    /// <summary>
    /// The thresholds are cumulative, so day 4 shows the tape, post-it, plaster and stamp. Props
    /// are only ever enabled, so a lower gameDay keeps whatever was already shown.
    /// </summary>
    private void UpdateDeskExtras()
    {
        if (GetGlobalVariable("gameDay") >= 2)
        {
            GameObject extraTape = GameObject.Find("extraTape");
            extraTape.renderer.enabled = true;
        }

        if (GetGlobalVariable("gameDay") >= 3)
        {
            GameObject extraPostIt = GameObject.Find("extraPostIt");
            extraPostIt.renderer.enabled = true;
        }

        if (GetGlobalVariable("gameDay") >= 4)
        {
            GameObject extraPlaster = GameObject.Find("extraPlaster");
            GameObject extraStamp = GameObject.Find("extraStamp");
            extraPlaster.renderer.enabled = true;
            extraStamp.renderer.enabled = true;
        }

        if (GetGlobalVariable("gameDay") >= 5)
        {
            GameObject extraRuler = GameObject.Find("extraRuler");
            GameObject extraPaperclip = GameObject.Find("extraPaperclip");
            extraRuler.renderer.enabled = true;
            extraPaperclip.renderer.enabled = true;
        }
    }

    /// <summary>
    /// FlipPaper runs before the old room is destroyed, so its snapshot holds the old room.
    /// GameState is 4 only inside this call, which ends at 0 with control on.
    /// </summary>
    public void LoadLevel(string levelName, Vector3 startPosition)
    {
        GameState = 4;

        playerMotor.canControl = false;
        FlipPaper();
        // Rain is cleared on every room change, so a room that wants rain must turn it on again.
        RainOff();

        Destroy(GetComponent(currentLevel));
        respawnPoint = startPosition;
        MovePlayer(startPosition);
        UpArrow.renderer.enabled = false;
        arrowUpKey.renderer.enabled = false;
        // AddComponent by string creates the room's component from its class name, such as
        // "roomBedroom" in Start.
        this.gameObject.AddComponent(levelName);
        currentLevel = levelName;
        currentVector = startPosition;

        dialogEngine.SendMessage("SaveGame");

        GameState = 0;
        playerMotor.canControl = true;

    }

    /// <summary>
    /// Unlike LoadLevel this does not touch GameState or control, and the room appears without a
    /// page flip.
    /// </summary>
    public void LoadLevelNoFlip(string levelName, Vector3 startPosition)
    {
        RainOff();
        Destroy(GetComponent(currentLevel));
        respawnPoint = startPosition;
        MovePlayer(startPosition);
        UpArrow.renderer.enabled = false;
        arrowUpKey.renderer.enabled = false;
        this.gameObject.AddComponent(levelName);
        currentLevel = levelName;
        currentVector = startPosition;

        // Each room change saves through the dialog engine, including the first room in Start.
        dialogEngine.SendMessage("SaveGame");

    }

    /// <summary>
    /// Loads the named texture from Resources and looks for a variant named the same with "B"
    /// appended. Update flickers between the planes only when that variant exists.
    /// </summary>
    public void ChangeBackground(string backgroundImage)
    {
        Texture2D backgroundTexture = Resources.Load(backgroundImage, typeof(Texture2D)) as Texture2D;
        levelPlane.renderer.material.mainTexture = backgroundTexture;

        //load alternate texture for animation
        Texture2D alternateTexture = Resources.Load(backgroundImage + "B", typeof(Texture2D)) as Texture2D;
        if (alternateTexture != null)
        {
            alternatePlane = true;
            levelPlaneB.renderer.material.mainTexture = alternateTexture;
        }
        else
        {
            alternatePlane = false;
        }
        // Plane A always starts visible, so the flicker begins from the main image.
        levelPlane.renderer.enabled = true;
        levelPlaneB.renderer.enabled = false;


        // Each new background resets the player's magnification to 1.
        MagnifyPlayer(1.0f);

    }

    private void MovePlayer(Vector3 newPosition)
    {
        transform.position = newPosition;
    }

    /// <summary>
    /// Copies the live room render into FlipTexture, since ReadPixels reads from
    /// RenderTexture.active, and then tweens the turn from 0 to 100 over 2 s. iTween.Stop first
    /// cancels tweens on this object, such as the intro flip, so two tweens never drive
    /// SetFlipLevel at once. FlipDone then disables the modifier.
    /// </summary>
    private void FlipPaper()
    {
        PageFlipModifier.enabled = true;
        RenderTexture.active = CurrentRenderTexture;
        FlipTexture.ReadPixels(new Rect(0, 0, CurrentRenderTexture.width, CurrentRenderTexture.height), 0, 0);
        FlipTexture.Apply();

        iTween.Stop(this.gameObject);

        iTween.ValueTo(this.gameObject,
                               iTween.Hash("from", 0f,
                                  "to", 100f,
                                  "time", 2f,
                                  "onupdate", "SetFlipLevel",
                                  "oncomplete", "FlipDone",
                                  "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// The onupdate target for both the intro tween and FlipPaper's tween.
    /// </summary>
    private void SetFlipLevel(float amount)
    {

        flipObject.turn = amount;

    }

    public void FlipDone()
    {
        PageFlipModifier.enabled = false;
    }

    /// <summary>
    /// Finds the object by name and destroys it with its direct children; Destroy takes effect at
    /// the end of the frame.
    /// </summary>
    public void DeleteObject(string objectName)
    {
        GameObject killObject = GameObject.Find(objectName);

        //delete child objects
        foreach (Transform child in killObject.transform)
        {
            Destroy(child.gameObject);
        }
        Destroy(killObject);
    }

    /// <summary>
    /// The 0.5 s cool-down stops EnterDialog from reopening a conversation straight after this one
    /// ends.
    /// </summary>
    public void ExitDialog()
    {
        GameState = 0;
        playerMotor.canControl = true;
        conversationTimeout = 0.5f;
    }

    /// <summary>
    /// The dialog starts on the object found by the name DialogSystem, not on the dialogEngine
    /// field.
    /// </summary>
    public void EnterDialog(int conversationID)
    {
        if (conversationTimeout <= 0)
        {
            GameState = 1;
            UpArrow.renderer.enabled = false;
            playerMotor.canControl = false;
            GameObject.Find("DialogSystem").SendMessage("StartDialog", conversationID);
        }
    }

    /// <summary>
    /// State 3 takes control away, and Update then handles paging and closing.
    /// </summary>
    public void ShowJournal()
    {
        GameState = 3;
        blankJournal.SendMessage("ShowJournal");
        playerMotor.canControl = false;
    }

    public void HideJournal()
    {
        GameState = 0;
        playerMotor.canControl = true;
        blankJournal.SendMessage("HideJournal");
    }

    /// <summary>
    /// For example, "triggerDoor" gives true, "triggerLeftExit" gives false and "door" gives false.
    /// Names shorter than 7 characters fail the length check before Substring runs.
    /// </summary>
    private bool PopupArrows(string triggerName)
    {
        if (triggerName.Length >= 7 && triggerName.Substring(0, 7) == "trigger")
        {
            if (triggerName != "triggerLeftExit")
                if (triggerName != "triggerRightExit")
                    return true;
        }
        else
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// Maps game button names to cInput: "Interact" is Action held, and any other name returns
    /// false.
    /// </summary>
    public bool GameButton(string buttonName)
    {
        //wrapper for using custom game inputs instead of cInput every time
        bool returnBool = false;
        switch (buttonName)
        {
            case "Interact":
                if (cInput.GetKey("Action"))
                    returnBool = true;
                break;
        }
        return returnBool;
    }

    /// <summary>
    /// Same mapping as GameButton, but true only on the frame Action goes down.
    /// </summary>
    public bool GameButtonDown(string buttonName)
    {
        //wrapper for using custom game inputs instead of cInput every time
        bool returnBool = false;
        switch (buttonName)
        {
            case "Interact":
                if (cInput.GetKeyDown("Action"))
                    returnBool = true;
                break;
        }
        return returnBool;
    }

    /// <summary>
    /// Starts from 0.5 gray at 0.5 alpha, the legacy GUITexture default tint, with an inset one
    /// pixel larger than the screen. Alpha then fades to 0, and HideFade disables the overlay.
    /// </summary>
    private void FadeInWhite(float fadeTime)
    {
        whiteTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        whiteTexture.enabled = true;
        whiteTexture.pixelInset = new Rect(0, 0, Screen.width + 1, Screen.height + 1);
        iTween.FadeTo(whiteScreen, iTween.Hash("alpha", 0.0f, "time", fadeTime, "oncomplete", "HideFade", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Starts transparent and fades to alpha 1 with no completion call, so the overlay stays up
    /// until FadeInWhite.
    /// </summary>
    private void FadeOutWhite(float fadeTime)
    {
        whiteTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.0f);
        whiteTexture.enabled = true;
        whiteTexture.pixelInset = new Rect(0, 0, Screen.width + 1, Screen.height + 1);
        iTween.FadeTo(whiteScreen, iTween.Hash("alpha", 1.0f, "time", fadeTime));
    }


    private void FlashWhite()
    {
        StartCoroutine(FlashWhiteYield());
    }

    /// <summary>
    /// The fade out takes 0.5 s and the wait is 0.7 s, so the screen holds white for about 0.2 s
    /// before fading back.
    /// </summary>
    IEnumerator FlashWhiteYield()
    {
        FadeOutWhite(0.5f);
        yield return new WaitForSeconds(0.7f);
        FadeInWhite(0.5f);
    }

    private void HideFade()
    {
        whiteTexture.enabled = false;
    }

    /// <summary>
    /// Types 0 and 1 spawn their prefab at fixed top-right and top-left points; other values do
    /// nothing.
    /// </summary>
    public void FirePaperParticles(int particleType)
    {
        switch (particleType)
        {
            case 0:
                //top right
                Instantiate(paperParticlePrefabs[0], new Vector3(-0.544863f, 1.382607f, -1.430618f), Quaternion.identity);
                break;
            case 1:
                //top left
                Instantiate(paperParticlePrefabs[1], new Vector3(-0.544863f, 1.382607f, 0.6298015f), Quaternion.identity);
                break;

        }
    }


    public void RainOn()
    {
        rainTint.renderer.enabled = true;
        rainEffect.Play();
        GameObject.Find("RainSound").audio.Play();
    }

    /// <summary>
    /// Clear removes particles already in the air, so no rain carries into the next room when a
    /// room change calls this.
    /// </summary>
    public void RainOff()
    {
        rainTint.renderer.enabled = false;
        rainEffect.Stop();
        rainEffect.Clear();
        GameObject.Find("RainSound").audio.Stop();
    }
}
