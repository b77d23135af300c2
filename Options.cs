/*
 * Runs the options overlay, seen through this object's camera. Start applies the saved resolution
 * and volume and hides the overlay. After that, the Options key or ShowTitleOptions slides the rig
 * in and shows one of the panels. Update highlights the option object under the mouse by sending
 * it MouseEnter/MouseLeave, and sends Trigger on click. The public Options* methods switch panels
 * or change pending settings, and OptionsApply stores those settings in PlayerPrefs.
 * GlobalStorage.optionsShowing mirrors optionsShowing so the kiosk menu pauses while this overlay
 * is open.
 */
using UnityEngine;

public class Options : MonoBehaviour {

    public LayerMask optionsObjects;
    public GameObject[] panels;
    public GameObject sharedPanel;
    public GUISkin controlSkin;

    /// <summary>
    /// Pending volume from 0 to 10. It becomes AudioListener.volume only in OptionsApply, as
    /// settingVolume / 10.
    /// </summary>
    private int settingVolume = 10;
    private bool optionsShowing;
    private Camera optionsCamera;
    private int currentItem;
    private GameObject currentObject;

    private bool settingFullscreen;
    /// <summary>
    /// Index into Screen.resolutions used by OptionsResolution and OptionsApply.
    /// </summary>
    private int settingResolution;

    /// <summary>
    /// True while the cGUI key-binding screen is open from OptionsKeys. Update uses it to notice
    /// when that screen closes.
    /// </summary>
    private bool showingControls;

	public GameObject animationRig;

	//options text objects
	public TextMesh displayFullscreen;
	public TextMesh displayResolution;
	public TextMesh displayFSAA;
	public TextMesh displayVolume;

    /// <summary>
    /// Set for the title-screen copy. It disables the Options-key toggle, keeps the cursor visible
    /// on hide, and makes Main and Apply close the overlay instead of showing panel 0.
    /// </summary>
    public bool titleVersion;

    void Start() {
        if (cInput.IsKeyDefined("Options") == false) {
            if (Application.platform == RuntimePlatform.OSXPlayer) {
                cInput.SetKey("Options", "Escape", "JoystickButton10");
            }
            else {
                cInput.SetKey("Options", "Escape", "JoystickButton7");
            }
        }
        optionsCamera = gameObject.GetComponent<Camera>();
        // optionsShowing is still false here, so no sound plays. The rig still slides out, and
        // HideOptionsFinish then turns off every panel.
        HideOptions();
        // Defaults to 1280x720 windowed when no saved settings exist.
        Screen.SetResolution(PlayerPrefs.GetInt("JournalWidth", 1280), PlayerPrefs.GetInt("JournalHeight", 720), IntToBool(PlayerPrefs.GetInt("JournalFullscreen", 0)));
        // The stored volume is an integer from 0 to 10; for example, 7 gives a listener volume of
        // 0.7.
        AudioListener.volume = PlayerPrefs.GetInt("JournalVolume", 10) / 10.0f;

        cGUI.cSkin = controlSkin;
        
    }

    /// <summary>
    /// Any positive value gives true; 0 and negative values give false.
    /// </summary>
    private bool IntToBool(int input) {
        bool returnVal = false;
        if (input > 0) {
            returnVal = true;
        }
        return returnVal;
    }

	void Update () {


        // One key toggles the overlay, but only in the in-game version.
        if (cInput.GetKeyDown("Options") && !titleVersion) {
            if (optionsShowing == false) {
                ShowOptions();
            }
            else {
                HideOptions();
            }
        }

        // When the cGUI input screen is closed from inside itself, this returns to panel 2, the
        // panel shown by OptionsOptions.
        if (showingControls && !cGUI.showingInputGUI) {
            showingControls = false;
            ShowPanel(2);
        }

        if (optionsShowing) {
            Ray ray = optionsCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100, optionsObjects)) {
                // The previous object gets MouseLeave only when the pointer moves straight onto a
                // different object. MouseEnter is sent again every frame while the pointer stays
                // over the same one.
                if (currentObject != null && currentObject != hit.collider.gameObject) {
                    currentObject.SendMessage("MouseLeave", SendMessageOptions.DontRequireReceiver);
                }
                currentObject = hit.collider.gameObject;
                currentObject.SendMessage("MouseEnter", SendMessageOptions.DontRequireReceiver);
            }
            else {
                if (currentObject != null) {
                    currentObject.SendMessage("MouseLeave", SendMessageOptions.DontRequireReceiver);
                    currentObject = null;
                }
            }

            // The click goes to the object under the pointer from this frame's raycast. With
            // nothing under the pointer, nothing is sent.
            if (Input.GetMouseButtonDown(0)) {
                if (currentObject != null) {
                    currentObject.SendMessage("Trigger", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
	}

    /// <summary>
    /// The title-screen entry point, reached from KioskLogic's SendMessage. It opens straight to
    /// the settings panel with values refreshed from the current screen and volume.
    /// </summary>
    public void ShowTitleOptions() {
        optionsShowing = true;
        GlobalStorage.optionsShowing = true;
        Screen.showCursor = true;
        sharedPanel.SetActive(true);
        OptionsOptions();
        gameObject.audio.Play();
		
		animationRig.transform.localPosition = new Vector3(-20,0,0);
		iTween.MoveTo(animationRig,iTween.Hash("position",new Vector3(0,0,0),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
    }

    void ShowOptions() {
        optionsShowing = true;
        GlobalStorage.optionsShowing = true;
        Screen.showCursor = true;
        sharedPanel.SetActive(true);
        ShowPanel(0);
        gameObject.audio.Play();
		
		// The rig is placed 20 units to the left and eases back to its local origin. HideOptions
		// sends it 20 units to the right.
		animationRig.transform.localPosition = new Vector3(-20,0,0);
		iTween.MoveTo(animationRig,iTween.Hash("position",new Vector3(0,0,0),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
    }

    /// <summary>
    /// The close sound plays only if the overlay was open. If the cGUI binding screen is open, it
    /// is closed first. HideOptionsFinish turns the panels off only after the 0.5 s slide ends, so
    /// they stay visible while they animate out.
    /// </summary>
    void HideOptions() {
        if (optionsShowing) {
            gameObject.audio.Play();
        }
        optionsShowing = false;
        GlobalStorage.optionsShowing = false;
        if (!titleVersion) {
            Screen.showCursor = false;
        }
        if (cGUI.showingInputGUI) {
            cGUI.ToggleGUI();
            showingControls = false;
        }
		iTween.MoveTo(animationRig,iTween.Hash("position",new Vector3(20,0,0),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeInBack,"oncomplete","HideOptionsFinish","oncompletetarget",gameObject));
    }
	
	/// <summary>
	/// Called by name through iTween's oncomplete, so it must stay public and keep this name.
	/// </summary>
	public void HideOptionsFinish() {
		sharedPanel.SetActive(false);
		HideAllPanels();
	}

    void ShowPanel(int panelNumber) {
        HideAllPanels();
        panels[panelNumber].SetActive(true);
    }

    void HideAllPanels() {
        for (int c = 0; c < panels.Length; c++) {
            panels[c].SetActive(false);
        }
    }



    public void OptionsResume() {
        HideOptions();
    }
    public void OptionsCredits() {
        GameObject steam = GameObject.Find("SteamWorks");
        if (steam != null) {
            steam.SendMessage("TriggerAchievement", "journal_credits", SendMessageOptions.DontRequireReceiver);
        }
        ShowPanel(1);
    }
    public void OptionsOptions() {
        UpdateOptionsDisplay();
        ShowPanel(2);
    }
    public void OptionsNewGame() {
        ShowPanel(3);
    }
    public void OptionsRestart() {
        PlayerPrefs.SetInt("NewGame", 1);
        // With JournalKioskMode set to 1, restarting goes back to the Kiosk scene instead of
        // Intro. PreSplash sets the mode to 0.
        if (PlayerPrefs.GetInt("JournalKioskMode", 0) == 1) {
            Application.LoadLevel("Kiosk");
        }
        else {
            Application.LoadLevel("Intro");

        }
    }
    public void OptionsQuit() {
        // Quit does nothing in kiosk mode.
        if (PlayerPrefs.GetInt("JournalKioskMode", 0) == 0) {
            Application.Quit();
        }
    }
    public void OptionsMain() {
        if (titleVersion) {
            HideOptions();
        }
        else {
            ShowPanel(0);
        }
    }

    public void OptionsApply() {
        Resolution[] resolutions = Screen.resolutions;
        // Uses the pending index into the current resolution list; for example, index 2 applies
        // resolutions[2].width by resolutions[2].height.
        Screen.SetResolution(resolutions[settingResolution].width, resolutions[settingResolution].height, settingFullscreen);
        AudioListener.volume = settingVolume / 10.0f;
        PlayerPrefs.SetInt("JournalWidth", resolutions[settingResolution].width);
        PlayerPrefs.SetInt("JournalHeight", resolutions[settingResolution].height);
        PlayerPrefs.SetInt("JournalVolume", settingVolume);
        if (settingFullscreen == true) {
            PlayerPrefs.SetInt("JournalFullscreen", 1);
        }
        else {
            PlayerPrefs.SetInt("JournalFullscreen", 0);
        }
        if (titleVersion) {
            HideOptions();
        }
        else {
            ShowPanel(0);
        }
    }
    public void OptionsFullscreen() {
        settingFullscreen = !settingFullscreen;
        if (settingFullscreen) {
            displayFullscreen.text = "Fullscreen - Yes";
        }
        else {
            displayFullscreen.text = "Fullscreen - No";
        }
    }
    public void OptionsVolume() {
        // Cycles 0..10 and wraps, so pressing at 10 gives 0.
        settingVolume++;
        if (settingVolume > 10) {
            settingVolume = 0;
        }
        displayVolume.text = "Volume - " + settingVolume.ToString();
    }
    public void OptionsResolution() {
        Resolution[] resolutions = Screen.resolutions;
        settingResolution++;
        // Wraps to the first entry after the last one in Screen.resolutions.
        if (settingResolution >= resolutions.Length) {
            settingResolution = 0;
        }
        displayResolution.text = "Resolution - " + resolutions[settingResolution].width.ToString() + "X" + resolutions[settingResolution].height.ToString();
    }
    public void OptionsKeys() {
        cGUI.ToggleGUI();
        showingControls = true;
        ShowPanel(4);
    }

    private void UpdateOptionsDisplay() {
        //update display values
        if (Screen.fullScreen) {
            settingFullscreen = true;
            displayFullscreen.text = "Fullscreen - Yes";
        }
        else {
            settingFullscreen = false;
            displayFullscreen.text = "Fullscreen - No";
        }
        // The float volume is turned back into the 0–10 scale by truncating after multiplying by
        // 10.
        settingVolume = (int)(AudioListener.volume * 10f);
        displayVolume.text = "Volume - " + settingVolume.ToString();
        displayResolution.text = "Resolution - " + Screen.width.ToString() + "X" + Screen.height.ToString();

        Resolution[] resolutions = Screen.resolutions;
        // Points settingResolution at the list entry matching the current screen size. If none
        // matches, the previous index is kept.
        for (int c = 0; c < resolutions.Length; c++) {
            if (resolutions[c].width == Screen.width && resolutions[c].height == Screen.height) {
                settingResolution = c;
            }
        }
    }
}
