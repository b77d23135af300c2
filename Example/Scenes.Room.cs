/*
 * Builds the journal room: the dialogue system, player, desk camera and views, screen overlays,
 * sound, journal, dreams, escape system and the in-game options overlay. Each part is wired into
 * the fields of GameLogic, DialogSystem and their helpers. Objects are created in the order their
 * scripts must start. The escape system is built complete and only then set inactive. Clips and
 * PaperBurst keep repeated setup in one place, and each hidden piece is a sprite with its renderer
 * off.
 */
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Order matters here: the portrait textures are built in this order, so a portrait index picks
    /// the same name, from portrait-girl at 0 to portrait-nurse at 14.
    /// </summary>
    private static readonly string[] portraitNames =
    {
        "girl", "mother", "elena", "parkkeeper", "keith", "catherine", "trevor", "mrsmartin",
        "anne", "tramp", "charityshopman", "policewoman", "priest", "father", "nurse"
    };

    public static void Room()
    {
        // Started by name with no save to continue: a new game (LoadGame needs the save file).
        if (!File.Exists("JournalSave.sav")) PlayerPrefs.SetInt("NewGame", 1);

        // The dialogue engine comes first, so its Start runs before the Player's.
        GameObject dialog = Build.Obj("DialogSystem");
        // The engine uses the same endingVariables as Epilogue.
        CMEngine engine = dialog.AddComponent<CMEngine>();
        engine.XMLFile = "Dialogue";
        engine.variableNames = endingVariables;
        DialogSystem ds = dialog.AddComponent<DialogSystem>();
        ds.chatMapperEngine = engine;
        ds.voiceOutput = dialog.AddComponent<AudioSource>();
        // The dialogue boxes and overlays start hidden.
        ds.newDialogBox = Build.Sprite("newDialogBox", dialog, false);
        ds.newDialogText = Build.Text("newDialogText", dialog);
        // ScrambleText sits on the dialogue text object itself.
        ds.textScrambler = ds.newDialogText.gameObject.AddComponent<ScrambleText>();
        ds.newDialogPortBox = Build.Sprite("newDialogPortBox", dialog, false);
        ds.newDialogPortImage = Build.Sprite("newDialogPortImage", dialog, false);
        ds.newDialogPortImageSet = portraitNames.Select(n => (Texture)Build.Tex("portrait-" + n)).ToArray();
        ds.newDialogChoiceBox = Build.Sprite("newDialogChoiceBox", dialog, false);
        ds.newDialogOverlay = Build.Sprite("newDialogOverlay", dialog, false);
        ds.keyDialogOverlay = Build.Sprite("keyDialogOverlay", dialog, false);
        ds.newDialogChoices = new TextMesh[6];
        ds.keyDialogChoices = new TextMesh[6];
        ds.keyDialogBoxes = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            ds.newDialogChoices[i] = Build.Text("newDialogChoice" + i, dialog);
            // Choice rows stack 0.2 apart downward, while the key dialogue's six choices line up
            // 0.5 apart along z.
            ds.newDialogChoices[i].transform.localPosition = new Vector3(0, -0.2f * i, 0);
            ds.keyDialogChoices[i] = Build.Text("keyDialogChoice" + i, dialog);
            ds.keyDialogChoices[i].transform.localPosition = new Vector3(0, 0, 0.5f * i);
            // Each key box is a child of its choice text, so it follows that text.
            ds.keyDialogBoxes[i] = Build.Sprite("keyDialogBox" + i, ds.keyDialogChoices[i].gameObject, false);
        }

        // The player: moves along z (the Movement axis turned by 90 degrees: right is -z).
        GameObject player = Build.Obj("Player", null, -1f, -0.6f, 0f);
        // The 90-degree yaw turns the player's local axes, so movement along the input axis runs
        // along world z.
        player.transform.localRotation = Quaternion.Euler(0, 90, 0);
        player.AddComponent<CharacterController>().size = new Vector3(0.5f, 1f, 0.4f);
        player.AddComponent<CharacterMotor>();
        player.AddComponent<FPSInputController>();
        GameLogic logic = player.AddComponent<GameLogic>();
        logic.dialogEngine = dialog;
        logic.playerSprite = Build.Sprite("playerSprite", player);
        logic.playerAnimation = logic.playerSprite.AddComponent<tk2dAnimatedSprite>();
        // The up arrow and its key hint start hidden.
        logic.UpArrow = Build.Sprite("UpArrow", null, false);
        logic.arrowUpKey = Build.Sprite("arrowUpKey", null, false);

        // The room's background planes, page flip and rain.
        logic.levelPlane = Build.Sprite("levelPlane");
        logic.levelPlaneB = Build.Sprite("levelPlaneB", null, false);
        GameObject flip = Build.Obj("PageFlip");
        logic.flipObject = flip.AddComponent<MegaPageFlip>();
        logic.PageFlipModifier = flip.AddComponent<MegaModifyObject>();
        // The page-flip modifier starts disabled.
        logic.PageFlipModifier.enabled = false;
        logic.FlipTexture = Build.Tex("FlipTexture");
        logic.CurrentRenderTexture = new RenderTexture { name = "CurrentRenderTexture" };
        logic.rainTint = Build.Sprite("rainTint", null, false);
        logic.rainEffect = Build.Obj("rainEffect").AddComponent<ParticleSystem>();
        // The two bursts go in right-then-left order.
        logic.paperParticlePrefabs = new[] { PaperBurst("paperParticlesRight"), PaperBurst("paperParticlesLeft") };

        // The desk: its camera and the views the camera moves to, the book cover and the props of later days.
        Camera cam = Build.Cam("camera3D", null, true);
        cam.transform.position = new Vector3(2f, 0.5f, 0f);
        // The camera is pitched 10 degrees down and yawed -90, so it faces along -x from x 2.
        cam.transform.eulerAngles = new Vector3(10f, -90f, 0f);
        logic.camera3D = cam.gameObject;
        logic.deskCam = Build.Obj("deskCam", null, 2f, 0.5f, 0f);
        // deskCam copies the camera's starting position and angles, so moving the camera there
        // leaves the view unchanged.
        logic.deskCam.transform.eulerAngles = cam.transform.eulerAngles;
        logic.theatreCam = Build.Obj("theatreCam", null, 6f, 1f, 0f);
        logic.theatreCam.transform.eulerAngles = new Vector3(0f, -90f, 0f);
        Build.Sprite("BookCover");
        // The later days' props exist from the start, but hidden.
        foreach (string prop in new[] { "extraTape", "extraPostIt", "extraPlaster", "extraStamp", "extraRuler", "extraPaperclip" })
            Build.Sprite(prop, null, false);

        // Screen overlays: the white fade, the kiosk countdown and the kiosk toggle's message.
        logic.whiteScreen = Build.GuiTexture("whiteScreen").gameObject;
        // The fade stays off at the start, and the same object is handed to mainCamera.
        logic.whiteScreen.guiTexture.enabled = false;
        cam.gameObject.AddComponent<mainCamera>().whiteScreen = logic.whiteScreen;
        logic.kioskBG = Build.GuiTexture("kioskBG");
        logic.kioskMessage = Build.GuiText("kioskMessage");
        logic.debugText = Build.GuiText("debugText");
        logic.debugText.enabled = false;

        // Sound: music tracks, footstep sets, rain.
        AudioSource bgm = Build.Sound(Build.Obj("sndBGM"), 60f);
        bgm.loop = true;
        // The tracks are music0 to music5, 60 seconds each, on a looping source.
        bgm.gameObject.AddComponent<MusicPlayer>().musicTracks = Clips("music", 6, 60f);
        AudioSource steps = Build.Sound(Build.Obj("sndFootsteps"), 0.5f);
        steps.loop = true;
        // There are five step clips, footsteps0 to footsteps4, each 0.5 seconds long.
        steps.gameObject.AddComponent<Footsteps>().stepSet = Clips("footsteps", 5, 0.5f);
        Build.Sound(Build.Obj("RainSound"), 10f).loop = true;

        // A finished day's page and word streams.
        GameObject pages = Build.Obj("particlePageStream");
        // Both streams are built with emit off, so Look lists no particles for them until emit is
        // turned on.
        pages.AddComponent<ParticleEmitter>().emit = false;
        Build.Sound(pages);
        Build.Obj("particleWordStream").AddComponent<ParticleEmitter>().emit = false;

        // The journal (its trigger by the bed is in the bedroom levels).
        GameObject journal = Build.Obj("blankJournal");
        JournalRecap recap = journal.AddComponent<JournalRecap>();
        recap.chatMapperEngine = engine;
        recap.journalBackground = Build.Sprite("journalBackground", journal, false);
        recap.textSide1 = Build.Text("textSide1", journal);
        recap.textSide2 = Build.Text("textSide2", journal);
        recap.forwardMarker = Build.Sprite("forwardMarker", journal, false);
        recap.backMarker = Build.Sprite("backMarker", journal, false);
        // This is the same object GameLogic reaches as blankJournal.
        logic.blankJournal = journal;

        // Subtitles of the final walk (outside the escape system: GameLogic clears them after it closes).
        TextMesh subs = Build.Text("hardsubs");
        // hardsubs, hardsubsDrop and subBG are given only to the floating girl below.
        TextMesh subsDrop = Build.Text("hardsubsDrop");
        GameObject subBG = Build.Sprite("subBG", null, false);

        // The dream engine: five dreams of sprites, each shown with its voice clip.
        GameObject dreams = Build.Obj("dreamEngine");
        dreams.AddComponent<AudioSource>();
        DreamEngine dreamEngine = dreams.AddComponent<DreamEngine>();
        dreamEngine.dreams = new dreamSpriteList[5];
        for (int d = 0; d < 5; d++)
        {
            string name = "dream" + (d + 1);
            dreamSpriteList list = Build.Obj(name, dreams).AddComponent<dreamSpriteList>();
            // Each dream holds two hidden sprites, such as dream1Sprite1 and dream1Sprite2, and
            // two 2-second voices, such as dream1Voice0 and dream1Voice1.
            list.spriteSet = new[] { Build.Sprite(name + "Sprite1", list.gameObject, false), Build.Sprite(name + "Sprite2", list.gameObject, false) };
            list.voiceSet = Clips(name + "Voice", 2, 2f);
            dreamEngine.dreams[d] = list;
        }
        // GameLogic gets the dream engine's object, not the DreamEngine component.
        logic.dreamEngine = dreams;

        // The escape system, inactive until the breakout: the floating girl's path, views and voice.
        GameObject escape = Build.Obj("escapeSystem");
        logic.escapeSystem = escape;
        logic.firstEscapeCam = Build.Obj("firstEscapeCam", escape, 4f, 1f, -16f);
        GameObject girlObject = Build.Obj("floatingGirl", escape);
        FloatingGirl girl = girlObject.AddComponent<FloatingGirl>();
        girl.playerSprite = Build.Sprite("floatingGirlSprite", girlObject);
        girl.playerAnimation = girl.playerSprite.AddComponent<tk2dAnimatedSprite>();
        girl.floatMarkers = new GameObject[5];
        girl.cameras = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Marker i and escape camera i share z = 8i - 16, giving -16, -8, 0, 8 and 16; each
            // camera sits 4 along x and 1 up from its marker.
            girl.floatMarkers[i] = Build.Obj("floatMarker" + i, escape, 0f, 0f, 8f * i - 16f);
            girl.cameras[i] = Build.Obj("escapeCam" + i, escape, 4f, 1f, 8f * i - 16f);
        }
        girl.gameEngine = logic;
        girl.dialogEngine = engine;
        girl.hardSubs = subs;
        girl.hardSubsDrop = subsDrop;
        girl.hardSubsBG = subBG;
        girl.voiceOutput = girlObject.AddComponent<AudioSource>();
        // The system is deactivated only after every child and field is wired, so the whole path
        // exists but none of its objects is active before the breakout.
        escape.SetActive(false);

        // This is the in-game version of the overlay, built with titleVersion false.
        OptionsOverlay(false);
    }

    private static AudioClip[] Clips(string name, int count, float length)
    {
        // Each name is the base plus a zero-based index, so Clips("music", 6, 60f) gives music0 to
        // music5.
        return Enumerable.Range(0, count).Select(i => Build.Clip(name + i, length)).ToArray();
    }

    // A burst of paper that removes itself: a prefab GameLogic.FirePaperParticles copies.
    private static GameObject PaperBurst(string name)
    {
        GameObject go = Build.Obj(name);
        go.AddComponent<ParticleEmitter>();
        go.AddComponent<Destroy>();
        // The burst gets Destroy and is handed to Host.Prefab, and the result of that call is what
        // goes into GameLogic's paperParticlePrefabs.
        return Host.Prefab(go);
    }
}
