/*
 * Builds the title-side scenes (preview, pre-splash, kiosk title menu, intro, splash and ending
 * titles) and the options overlay that both the kiosk menu and Room use. Menu items and overlay
 * buttons are text meshes with box colliders on their own layers. The scripts receive layer masks
 * built from MenuLayer and OptionsLayer, so each script only hits its own buttons. Buttons links
 * one panel's buttons into a ring for keyboard movement and points every button's command at the
 * overlay's root.
 */
using UnityEngine;

public static partial class Scenes
{
    // Layers of the title menu texts (KioskLogic.optionsButtons) and the overlay's buttons (Options.optionsObjects).
    public const int MenuLayer = 8;
    /// <summary>
    /// The masks below are 1 &lt;&lt; layer: 256 for MenuLayer and 512 for OptionsLayer.
    /// </summary>
    public const int OptionsLayer = 9;

    public static void Preview()
    {
        Build.Obj("preview").AddComponent<preview>();
    }

    public static void PreSplash()
    {
        GameObject logo = Build.Obj("PreSplashLogo");
        // The logo texture is named "logo" for Look's gui texture line.
        logo.AddComponent<GUITexture>().texture = Build.Tex("logo");
        logo.AddComponent<PreSplash>().saveMessage = Build.GuiText("saveMessage");
    }

    public static void Kiosk()
    {
        // The menu script first, so it reads keys before the overlay's buttons in each frame.
        GameObject menu = Build.Obj("TitleMenu");
        Build.Sound(menu, 0.2f);
        KioskLogic logic = menu.AddComponent<KioskLogic>();
        Build.Cam("Main Camera", null, true);
        logic.slider = Build.Sprite("slider");
        logic.menuCircle = Build.Sprite("menuCircle");
        // The circle starts beside the first item, on that item's row at y -2.65.
        logic.menuCircle.transform.position = new Vector3(5.66f, -2.65f, -4f);
        string[] items = { "textNewGame", "New Game", "textContinue", "Continue", "textOptions", "Options", "textQuit", "Quit" };
        for (int i = 0; i < 4; i++)
        {
            TextMesh t = Build.Text(items[i * 2], null, items[i * 2 + 1]);
            // The rows go down 0.77 apart: y -2.65, -3.42, -4.19 and -4.96 for New Game, Continue,
            // Options and Quit.
            t.transform.position = new Vector3(4f, -2.65f - 0.77f * i, -4f);
            t.gameObject.layer = MenuLayer;
            // The collider lets pointing and clicking hit each item, and its layer keeps it inside
            // the optionsButtons mask.
            Build.Box(t.gameObject, false, 2f, 0.6f, 0.2f);
        }
        // This mask is 256, which matches only layer 8.
        logic.optionsButtons = 1 << MenuLayer;
        // This is the title version of the overlay; Room builds the in-game one with false.
        logic.optionsCamera = OptionsOverlay(true);
    }

    public static void Intro()
    {
        GameObject[] cams = new GameObject[7];
        // The cameras are named introCamera1 to introCamera7, counting from one, and none gets the
        // MainCamera tag.
        for (int i = 0; i < 7; i++) cams[i] = Build.Cam("introCamera" + (i + 1)).gameObject;
        string[] texts =
        {
            "textGame", "Game", "textPersonA", "Person A", "textArt", "Art", "textPersonB", "Person B",
            "textMusic", "Music", "textPersonC", "Person C", "textVoices", "Voices", "textPersonD", "Person D",
            "textSpecial", "Special Thanks", "textPersonE", "Person E"
        };
        // Each pair is an object name followed by its text, so twenty strings make ten texts.
        for (int i = 0; i < texts.Length; i += 2) Build.Text(texts[i], null, texts[i + 1]);
        Intro intro = Build.Obj("Intro").AddComponent<Intro>();
        intro.cameras = cams;
        intro.whiteScreen = Build.GuiTexture("whiteScreen").gameObject;
    }

    public static void Splash()
    {
        // Splash and Ending both start with the three 3-second intro sounds, sndIntro1 to
        // sndIntro3.
        IntroSounds();
        Splash splash = Build.Obj("Splash").AddComponent<Splash>();
        splash.titleText1 = Build.GuiText("titleText1", null, "Title 1").gameObject;
        splash.titleText2 = Build.GuiText("titleText2", null, "Title 2").gameObject;
        splash.titleText3 = Build.GuiText("titleText3", null, "Title 3").gameObject;
    }

    public static void Ending()
    {
        IntroSounds();
        Ending ending = Build.Obj("Ending").AddComponent<Ending>();
        ending.titleText1 = Build.GuiText("titleText1", null, "Title 1").gameObject;
        ending.titleText2 = Build.GuiText("titleText2", null, "Title 2").gameObject;
        ending.titleText3 = Build.GuiText("titleText3", null, "Title 3").gameObject;
        ending.titleLogo = Build.GuiTexture("titleLogo").gameObject;
        ending.titleText4 = Build.GuiText("titleText4", null, "Title 4").gameObject;
    }

    private static void IntroSounds()
    {
        for (int i = 1; i <= 3; i++) Build.Sound(Build.Obj("sndIntro" + i), 3f);
    }

    // The options overlay: a camera with Options and its sound, a rig that slides in holding the
    // shared backdrop and the panels (0 main, 1 credits, 2 settings, 3 new game, 4 key bindings).
    public static GameObject OptionsOverlay(bool titleVersion)
    {
        GameObject root = Build.Obj("OptionsCamera");
        root.AddComponent<Camera>();
        Build.Sound(root, 0.3f);
        Options options = root.AddComponent<Options>();
        options.titleVersion = titleVersion;
        // This mask is 512, so the overlay only sees layer 9, where Buttons puts every button.
        options.optionsObjects = 1 << OptionsLayer;
        options.controlSkin = new GUISkin { name = "controlSkin" };
        // The rig sits 5 units in front of the overlay's root along its z.
        options.animationRig = Build.Obj("optionsRig", root, 0, 0, 5);
        // The backdrop and every panel start inactive, so nothing of the overlay shows until
        // Options activates it.
        options.sharedPanel = Build.Inactive(Build.Sprite("optionsShared", options.animationRig));
        GameObject[] panels = new GameObject[5];
        string[] names = { "optionsPanelMain", "optionsPanelCredits", "optionsPanelSettings", "optionsPanelNewGame", "optionsPanelKeys" };
        for (int i = 0; i < 5; i++) panels[i] = Build.Inactive(Build.Obj(names[i], options.animationRig));
        options.panels = panels;

        // The first triple becomes the default button, so Resume is selected first on the main
        // panel.
        Buttons(root, panels[0], "optionsResume", "Resume", "OptionsResume", "optionsNewGame", "New Game", "OptionsNewGame",
            "optionsSettings", "Options", "OptionsOptions", "optionsCredits", "Credits", "OptionsCredits", "optionsQuit", "Quit", "OptionsQuit");
        Build.Text("optionsCreditsText", panels[1], "Credits");
        Buttons(root, panels[1], "optionsCreditsBack", "Back", "OptionsMain", "optionsCreditsResume", "Resume", "OptionsResume");
        // The returned array follows spec order, so indices 0 to 2 are the Fullscreen, Resolution
        // and Volume buttons whose texts become Options' display fields.
        OptionsButton[] settings = Buttons(root, panels[2], "optionsFullscreen", "Fullscreen", "OptionsFullscreen",
            "optionsResolution", "Resolution", "OptionsResolution", "optionsVolume", "Volume", "OptionsVolume",
            "optionsKeys", "Controls", "OptionsKeys", "optionsApply", "Apply", "OptionsApply", "optionsBack", "Back", "OptionsMain");
        options.displayFullscreen = settings[0].GetComponent<TextMesh>();
        options.displayResolution = settings[1].GetComponent<TextMesh>();
        options.displayVolume = settings[2].GetComponent<TextMesh>();
        Build.Text("optionsNewGameText", panels[3], "Start a new game?");
        Buttons(root, panels[3], "optionsRestart", "Yes", "OptionsRestart", "optionsNewGameBack", "No", "OptionsMain");
        Build.Text("optionsKeysText", panels[4], "Key Bindings");
        // Done stands in for the binding screen's own close: OptionsKeys toggles cGUI off, then Options returns to panel 2.
        Buttons(root, panels[4], "optionsKeysDone", "Done", "OptionsKeys");
        return root;
    }

    // A panel's buttons (name, label, command triples) in a ring: Down/Right go to the next, Up/Left to the last.
    private static OptionsButton[] Buttons(GameObject target, GameObject panel, params string[] spec)
    {
        // There is one button per name, label and command triple; integer division drops a
        // trailing partial triple.
        OptionsButton[] buttons = new OptionsButton[spec.Length / 3];
        for (int i = 0; i < buttons.Length; i++)
        {
            TextMesh t = Build.Text(spec[i * 3], panel, spec[i * 3 + 1]);
            // The buttons stack 0.6 apart down the panel.
            t.transform.localPosition = new Vector3(0, -0.6f * i, 0);
            t.gameObject.layer = OptionsLayer;
            Build.Box(t.gameObject, false, 3f, 0.5f, 0.2f);
            buttons[i] = t.gameObject.AddComponent<OptionsButton>();
            buttons[i].command = spec[i * 3 + 2];
            // Every command goes to the overlay root, which holds Options.
            buttons[i].commandTarget = target;
        }
        for (int i = 0; i < buttons.Length; i++)
        {
            // Adding buttons.Length before the modulo keeps the index positive. With 3 buttons,
            // button 0's last is (0 + 3 - 1) % 3 = 2, and button 2's next is 0. A lone button is
            // its own next and last.
            buttons[i].nextOption = buttons[(i + 1) % buttons.Length];
            buttons[i].lastOption = buttons[(i + buttons.Length - 1) % buttons.Length];
        }
        // The first button in spec order is the default.
        buttons[0].defaultOption = true;
        return buttons;
    }
}
