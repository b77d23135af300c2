/*
 * End-to-end tests that load a scene, drive it through Play with scripted keys, pointer moves,
 * touches and waits, and then read back objects, components, global and dialog variables, saved
 * preferences and the current scene name. Objects are looked up by name after every Load rather
 * than held, because a scene load destroys the previous scene's objects (see Scene.Load).
 * PlayerPrefs and files on disk outlast a load, so tests write them to set up a situation before
 * loading and read them to check what a scene saved. The private helpers wrap the lookups and
 * input sequences the tests repeat, and Talk and FinishDay1 build on Play to reach later points of
 * the game.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests : GameTest
{
    /// <summary>
    /// Looks up the GameLogic on the Player object at each use, so after a Load the tests reach the
    /// new scene's instance and not one whose object was destroyed.
    /// </summary>
    private static GameLogic Logic { get { return Find<GameLogic>("Player"); } }

    /// <summary>
    /// Unboxes the stored value as an int, so an absent key or a value of another type stops the
    /// test with an exception rather than a failed assertion.
    /// </summary>
    private static int Var(string key) { return (int)GlobalStorage.globalVariables[key]; }

    /// <summary>
    /// Visibility here means the renderer's enabled flag, not whether the object is active.
    /// </summary>
    private static bool Shown(string name) { return GameObject.Find(name).renderer.enabled; }

    /// <summary>
    /// The main texture's name tells which page or portrait is on screen, as with "02-LivingRoom"
    /// for the living room level in the walking test.
    /// </summary>
    private static string Tex(string name) { return GameObject.Find(name).renderer.material.mainTexture.name; }

    private static string Text(string name) { return Find<TextMesh>(name).text; }

    private static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    private static bool Playing(string name) { return Find<AudioSource>(name).isPlaying; }

    private static float Alpha(string name) { return Find<GUIText>(name).color.a; }

    /// <summary>
    /// Holds the key down for the given time; seconds is text because it becomes part of the wait
    /// command.
    /// </summary>
    private static void Walk(string key, string seconds) { Play("press " + key, "wait " + seconds, "release " + key); }

    /// <summary>
    /// Touches the trigger, waits 0.6 s and presses Action to start talking, then taps Space at
    /// most 20 more times until GameState is back to 0, which the conversation test shows is its
    /// value once a conversation ends. The cap stops a conversation that never closes from looping
    /// forever, and the caller's later assertions then fail.
    /// </summary>
    private static void Talk(string trigger)
    {
        Play("touch " + trigger, "wait 0.6", "tap Space");
        for (int i = 0; i < 20 && Logic.GameState != 0; i++) Play("tap Space");
    }

    /// <summary>
    /// Plays day 1 to its end: from the Room, walk left 1.5 s to the mother, talk through
    /// conversation 13, which sets day1done, then walk right for 1 s; the dream and journal tests
    /// start from here.
    /// </summary>
    private static void FinishDay1()
    {
        Load("Room");
        Play("wait 1");
        Walk("LeftArrow", "1.5");
        Talk("triggerMother");
        Walk("RightArrow", "1");
    }

    [Fact]
    public void Boot_PreviewGoesThroughPreSplashToKiosk()
    {
        // Timed path to Kiosk; Escape skips; R resets settings and goes to Intro.
        Load("preview");
        // The times add up from the load of preview: PreSplash at 6.1 s, the logo visible by 16.1
        // s, the save message by 26.1 s and Kiosk at 30.2 s.
        Play("wait 6.1");
        Assert.Equal("PreSplash", Scene);
        Play("wait 10");
        Assert.True(Find<GUITexture>("PreSplashLogo").color.a > 0.2f);
        Play("wait 10");
        Assert.Equal("progress is automatically saved", Find<GUIText>("saveMessage").text);
        Play("wait 4.1");
        Assert.Equal("Kiosk", Scene);

        Load("PreSplash");
        Play("tap Escape");
        Assert.Equal("Kiosk", Scene);

        // A stored value makes the reset visible: after R, GetInt returns the default of -1 given
        // here, so the key has been deleted, and cInput's Left binding is gone too.
        PlayerPrefs.SetInt("JournalVolume", 3);
        Load("PreSplash");
        Play("tap R");
        Assert.Equal("Intro", Scene);
        Assert.Equal(-1, PlayerPrefs.GetInt("JournalVolume", -1));
        Assert.False(cInput.IsKeyDefined("Left"));
    }

    [Fact]
    public void TitleMenu_KeysAndMouseMoveTheCircleAndPickItems()
    {
        // Keys and hover move the circle; Continue needs a save; Options, New Game and Quit.
        Load("Kiosk");
        // The menu order is New Game, Continue, Options, Quit: one DownArrow from New Game, at y
        // -2.65, moves the circle 0.75 down to -3.40 onto Continue, and choosing Continue leaves
        // the scene at Kiosk.
        Play("tap DownArrow", "wait 0.6");
        Assert.Contains("shown menuCircle: menuCircle at (5.66, -3.40, -4.00)", Play("look"));
        Play("tap Space", "wait 0.6");
        Assert.Equal("Kiosk", Scene);
        // The second DownArrow reaches Options, the third item, and Space opens its settings
        // panel.
        Play("tap DownArrow", "tap Space");
        Assert.NotNull(GameObject.Find("optionsPanelSettings"));
        Play("point optionsBack", "click", "wait 0.6");
        Assert.False(GlobalStorage.optionsShowing);
        Play("point textNewGame", "wait 0.6");
        Assert.Equal(-2.65f, At("menuCircle").y, 2);
        // Clicking New Game sets NewGame to 1 in PlayerPrefs; the start-of-play test shows that
        // this flag makes the Room begin at day 1.
        Play("click");
        Assert.Equal("Intro", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("NewGame"));

        Load("Kiosk");
        // Three DownArrow taps from the top reach the fourth item, Quit, and the request is read
        // back from Host.QuitRequested.
        Play("point", "tap DownArrow", "tap DownArrow", "tap DownArrow", "tap Space");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void IntroAndSplash_CutsThenTitlesThenRoom()
    {
        // Intro cuts on time, any key skips; Splash shows titles, Action skips to Room.
        Load("Intro");
        Play("wait 8.1");
        Assert.True(Find<Camera>("introCamera2").enabled);
        Assert.False(Find<Camera>("introCamera1").enabled);
        Assert.Null(GameObject.Find("textGame"));
        // Return serves as any key and takes the intro straight to Splash; Space, the key the
        // tests use as Action, then leaves Splash for the Room.
        Play("tap Return");
        Assert.Equal("Splash", Scene);
        Play("wait 2");
        Assert.True(Find<GUIText>("titleText1").enabled);
        Assert.True(Alpha("titleText1") > 0.2f);
        Assert.True(Playing("sndIntro1"));
        Play("tap Space");
        Assert.Equal("Room", Scene);
    }

    [Fact]
    public void StartOfPlay_BindsKeysLoadsTheDayAndOpensTheBook()
    {
        // A saved day 4 loads with its desk props; a new game starts day 1; the book opens.
        Load("Room");
        // PlayDay 4 switches the running game to day 4; reloading the Room then shows that the day
        // is kept across a load and that day 4's desk props, all but the ruler, are shown.
        Logic.SendMessage("PlayDay", 4);
        Load("Room");
        Assert.True(cInput.IsKeyDefined("Action"));
        Assert.Equal(4, Var("gameDay"));
        Assert.True(Shown("extraTape") && Shown("extraPostIt") && Shown("extraPlaster") && Shown("extraStamp"));
        Assert.False(Shown("extraRuler"));

        // With NewGame set, the load starts day 1 without the desk props and resets the flag to 0,
        // so only the first load after a New Game restarts the game.
        PlayerPrefs.SetInt("NewGame", 1);
        Load("Room");
        Assert.Equal(1, Var("gameDay"));
        Assert.False(Shown("extraTape"));
        Assert.Equal(0, PlayerPrefs.GetInt("NewGame"));
        Quaternion cover = GameObject.Find("BookCover").transform.rotation;
        // Eight seconds after the load the opening has run: the first page, 01-Bedroom, is on the
        // level plane, the cover has turned, and the page flip's turn is 100 to one decimal place.
        Play("wait 8");
        Assert.Equal("01-Bedroom", Tex("levelPlane"));
        Assert.NotEqual(cover, GameObject.Find("BookCover").transform.rotation);
        Assert.Equal(100f, Find<MegaPageFlip>("PageFlip").turn, 1);
    }

    [Fact]
    public void WalkingTheTown_WalksThroughRoomsRestartsAndUsesDoors()
    {
        // Day 5: restart the first bedroom, walk through the living room into the rainy house, restart it,
        // respawn, use the door.
        Load("Room");
        Logic.SendMessage("PlayDay", 5);
        // Half a second of LeftArrow mirrors the sprite, giving it a negative x scale, and starts
        // the walk animation and the footstep sound.
        Play("wait 1", "press LeftArrow", "wait 0.5");
        Assert.True(GameObject.Find("playerSprite").transform.localScale.x < 0);
        Assert.True(Find<tk2dAnimatedSprite>("playerSprite").IsPlaying("Walk"));
        Assert.True(Playing("sndFootsteps"));
        // Z restarts the room, putting the player back at y -0.6 and z 0.
        Play("release LeftArrow", "tap Z");
        Assert.Equal(-0.6f, At("Player").y, 2);
        Assert.Equal(0f, At("Player").z, 2);
        // Walking left reaches the living room after 1.5 s and the house after 2.5 s more; the
        // previous level object is destroyed and the house arrives as a clone, with its rain tint
        // and sound.
        Play("press LeftArrow", "wait 1.5");
        Assert.Equal("02-LivingRoom", Tex("levelPlane"));
        Assert.True(Find<MegaModifyObject>("PageFlip").enabled);
        Play("wait 2.5", "release LeftArrow", "wait 0.5");
        Assert.Equal("03-House", Tex("levelPlane"));
        Assert.NotNull(GameObject.Find("levelHouse(Clone)"));
        Assert.Null(GameObject.Find("levelLivingRoom(Clone)"));
        Assert.True(Shown("rainTint"));
        Assert.True(Playing("RainSound"));
        Assert.True(Find<tk2dAnimatedSprite>("playerSprite").IsPlaying("Idle"));
        Assert.False(Playing("sndFootsteps"));
        // Before the restart the player is away from the house's start z of -0.3, and Z puts it
        // back there.
        Assert.NotEqual(-0.3f, At("Player").z, 2);
        Play("tap Z");
        Assert.Equal(-0.3f, At("Player").z, 2);

        // Touching the door shows the up-arrow prompt, and Action goes back to the living room
        // with the player at z 3, the same place the respawn trigger returns it to.
        Play("touch triggerDoor");
        Assert.True(Shown("arrowUpKey"));
        Play("tap Space", "wait 0.5");
        Assert.Equal("02-LivingRoom", Tex("levelPlane"));
        Assert.Equal(3f, At("Player").z, 2);
        Assert.False(Shown("rainTint"));
        Walk("LeftArrow", "0.2");
        Play("touch triggerRespawn");
        Assert.Equal(3f, At("Player").z, 2);
    }

    [Fact]
    public void Conversations_MotherDay1RunsEveryLineKindAndReturnsControl()
    {
        // Conversation 13's line kinds end day 1; day 4's conditions pick line 1, then line 23.
        Load("Room");
        Play("wait 1");
        Walk("LeftArrow", "1.5");
        CMEngine engine = Find<CMEngine>("DialogSystem");
        Play("touch triggerMother", "tap Space");
        Assert.Equal(1, Logic.GameState);
        Assert.True(engine.dialogSeen[13, 1]);
        Assert.True(Shown("newDialogBox"));
        for (int i = 0; i < 3 && !Shown("newDialogChoice0"); i++) Play("tap Space");
        Assert.StartsWith("Line 2 of conversation 13.\nIt has a second row.", Text("newDialogText"));
        Assert.Equal("portrait-girl", Tex("newDialogPortImage"));
        Assert.Equal("Choice 3 (once)", Text("newDialogChoice0"));
        Assert.Equal("Choice 4", Text("newDialogChoice1"));
        Assert.Equal("13-2", Find<AudioSource>("DialogSystem").clip.name);

        Play("tap Space");
        Assert.Equal("Line 3 of conversation 13.", Text("newDialogText"));
        Play("tap Space", "tap Space");
        Assert.Equal("Line 4 of conversation 13.", Text("newDialogText"));
        Assert.False(Shown("newDialogChoice0"));
        Play("tap Space", "wait 0.1");
        Assert.DoesNotContain("Line", Text("newDialogText"));
        Assert.False(Shown("newDialogPortImage"));
        Play("tap Space");
        Assert.Equal("Line 6 of conversation 13.", Text("newDialogText"));
        Assert.True(Find<GUITexture>("whiteScreen").enabled);
        Play("tap Space");
        Assert.Equal("Key 7", Text("keyDialogChoice0"));
        Play("tap RightArrow", "tap Space");
        Assert.Equal("Line 8 of conversation 13.", Text("newDialogText"));
        Play("tap Space");
        Assert.Equal(0, Logic.GameState);
        Assert.Equal(1, Var("day1done"));
        Assert.False(Shown("newDialogBox"));

        // PlayDay 4 is sent in the same scene without a reload; the first talk sets
        // Day4WordsMother and the second sets Day4WordsDone.
        Logic.SendMessage("PlayDay", 4);
        Play("wait 0.5");
        Walk("LeftArrow", "1.5");
        Talk("triggerMother");
        Assert.True(engine.dialogSeen[28, 1]);
        Assert.Equal(1, (int)GlobalStorage.dialogVariables["Day4WordsMother"]);
        Assert.False(engine.dialogSeen[28, 23]);
        Talk("triggerMother");
        Assert.True(engine.dialogSeen[28, 23]);
        Assert.Equal(1, (int)GlobalStorage.dialogVariables["Day4WordsDone"]);
    }

    [Fact]
    public void DaysAndDreams_FinishedDayPlaysItsDreamThenTheNextDay()
    {
        // A finished day 1 streams words and pages; the journal plays dream 1, then day 2.
        FinishDay1();
        // With day 1 done the word stream emits at once; walking left for 1 s and waiting 1.1 s
        // more starts the page stream and its sound.
        Assert.True(Find<ParticleEmitter>("particleWordStream").emit);
        Walk("LeftArrow", "1");
        Play("wait 1.1");
        Assert.True(Find<ParticleEmitter>("particlePageStream").emit);
        Assert.True(Playing("particlePageStream"));
        Walk("RightArrow", "1");

        // The journal plays dream 1 in GameState 5. Its sprites change after 2 s, and 4.1 s in,
        // the day moves to 2, control returns with state 0 and day 2's tape appears on the desk.
        Play("touch triggerJournal", "tap Space");
        Assert.Equal(5, Logic.GameState);
        Assert.True(Shown("dream1Sprite1"));
        Assert.Equal("dream1Voice0", Find<AudioSource>("dreamEngine").clip.name);
        Play("wait 2");
        Assert.False(Shown("dream1Sprite1"));
        Assert.True(Shown("dream1Sprite2"));
        Assert.False(Shown("extraTape"));
        Play("wait 2.1");
        Assert.Equal(2, Var("gameDay"));
        Assert.Equal(0, Logic.GameState);
        Assert.False(Shown("dream1Sprite2"));
        Assert.True(Shown("extraTape"));
    }

    [Fact]
    public void SaveAndContinue_RoomChangeSavesAndContinueRestores()
    {
        // A room change saves and Continue restores it.
        Load("Room");
        Play("wait 1");
        // Day1Done is sent directly in place of talking; leaving the bedroom by walking left for
        // 1.5 s is the room change that saves.
        Logic.SendMessage("Day1Done");
        Walk("LeftArrow", "1.5");
        Load("Kiosk");
        // In Kiosk one DownArrow selects Continue, which now loads the Room with day1done restored
        // from the save.
        Play("tap DownArrow", "tap Space", "wait 0.1");
        Assert.Equal("Room", Scene);
        Assert.Equal(1, Var("day1done"));
    }

    [Fact]
    public void JournalRecap_ShowsSeenLinesPagesAndCloses()
    {
        // On day 2 the journal shows day 1's seen line, pages with Left/Right, closes with Action.
        FinishDay1();
        // The first journal visit plays dream 1, which the dream test shows is over within 4.1 s,
        // so 4.5 s covers it; the second visit opens the journal recap in GameState 3.
        Play("touch triggerJournal", "tap Space", "wait 4.5");
        Play("touch triggerJournal", "tap Space", "wait 0.3");
        Assert.Equal(3, Logic.GameState);
        Assert.True(Shown("journalBackground"));
        Assert.Contains("Wednesday 8th October 1997", Text("textSide1"));
        Assert.Contains("Line 1 of conversation 13.", Text("textSide1"));
        Assert.DoesNotContain("Line 2 of conversation 13.", Text("textSide1"));
        Assert.False(Shown("backMarker"));
        Assert.True(Shown("forwardMarker"));
        // Two RightArrow taps move to the next day's entry and show the back marker, and two
        // LeftArrow taps return to the first entry.
        Play("tap RightArrow", "tap RightArrow");
        Assert.Contains("Thursday 9th October 1997", Text("textSide1"));
        Assert.True(Shown("backMarker"));
        Play("tap LeftArrow", "tap LeftArrow");
        Assert.Contains("Wednesday", Text("textSide1"));
        Play("tap Space");
        Assert.Equal(0, Logic.GameState);
        Assert.False(Shown("journalBackground"));
    }

    [Fact]
    public void OptionsOverlay_EscapeKeysMouseSettingsAndRestart()
    {
        // Escape opens it; keys and mouse pick buttons; Apply is saved and applied at start; New Game restarts.
        Load("Room");
        Play("wait 1", "tap Escape");
        Assert.NotNull(GameObject.Find("optionsPanelMain"));
        // While the overlay is open the player does not move: z after half a second of LeftArrow
        // matches the earlier value to three decimal places.
        float z = At("Player").z;
        Walk("LeftArrow", "0.5");
        Assert.Equal(z, At("Player").z, 3);

        // Three DownArrow taps, each followed by a short wait, reach the fourth item of the
        // overlay, which opens the settings panel.
        Play("tap DownArrow", "wait 0.1", "tap DownArrow", "wait 0.1", "tap DownArrow", "wait 0.1", "tap Space");
        Assert.NotNull(GameObject.Find("optionsPanelSettings"));
        // One click each moves the resolution to 1920X1080 and the volume to 0. Apply then stores
        // them as JournalWidth and JournalVolume and keeps the main panel open.
        Play("point optionsResolution", "click", "point optionsVolume", "click");
        Assert.Equal("Resolution - 1920X1080", Text("optionsResolution"));
        Assert.Equal("Volume - 0", Text("optionsVolume"));
        Play("point optionsKeys", "click");
        Assert.True(cGUI.showingInputGUI);
        Play("point optionsKeysDone", "click", "wait 0.1");
        Assert.False(cGUI.showingInputGUI);
        Play("point optionsApply", "click");
        Assert.Equal(1920, PlayerPrefs.GetInt("JournalWidth"));
        Assert.Equal(0, PlayerPrefs.GetInt("JournalVolume"));
        Assert.NotNull(GameObject.Find("optionsPanelMain"));
        Play("point optionsResume", "click", "wait 0.6");
        Assert.False(GlobalStorage.optionsShowing);
        Assert.Null(GameObject.Find("optionsPanelMain"));

        // Setting other values before the reload shows that the Room applies the saved width and
        // volume at start; setting them again at the end keeps these static values from carrying
        // into other tests.
        Screen.SetResolution(1280, 720, false);
        AudioListener.volume = 1f;
        Load("Room");
        Assert.Equal(1920, Screen.width);
        Assert.Equal(0f, AudioListener.volume);
        // New Game then Restart in the overlay goes to Intro and sets NewGame, as New Game does on
        // the title menu.
        Play("tap Escape", "point optionsNewGame", "click", "point optionsRestart", "click");
        Assert.Equal("Intro", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("NewGame"));
        Screen.SetResolution(1280, 720, false);
        AudioListener.volume = 1f;
    }

    [Fact]
    public void KioskMode_IdleCountdownReloadsKioskAndOverlayObeysIt()
    {
        // Countdown from 70 s, input resets it, 90 s reloads Kiosk; Quit ignored, Restart to Kiosk; toggle off.
        PlayerPrefs.SetInt("JournalKioskMode", 1);
        Load("Room");
        // After 75 s idle the message reads 15 seconds, which is the 90 s limit minus 75.
        Play("wait 75");
        Assert.True(Find<GUIText>("kioskMessage").enabled);
        Assert.Contains("15 seconds", Find<GUIText>("kioskMessage").text);
        // Space counts as input and restarts the idle count. So 80 s later the scene is still
        // Room, and only 10.1 s more, 90.1 s after the tap, reloads Kiosk.
        Play("tap Space");
        Assert.False(Find<GUIText>("kioskMessage").enabled);
        Play("wait 80");
        Assert.Equal("Room", Scene);
        Play("wait 10.1");
        Assert.Equal("Kiosk", Scene);

        Load("Room");
        Play("tap Escape", "point optionsQuit", "click");
        Assert.False(Host.QuitRequested);
        Play("point optionsNewGame", "click", "point optionsRestart", "click");
        Assert.Equal("Kiosk", Scene);

        Load("Room");
        Logic.SendMessage("ToggleKioskMode");
        Assert.Equal(0, PlayerPrefs.GetInt("JournalKioskMode"));
        Assert.Equal("Kiosk Mode Disabled", Find<GUIText>("debugText").text);
    }

    [Fact]
    public void Screenshot_PWritesANumberedPng()
    {
        // P writes JournalScreenshot-NNNNNN.png.
        Load("Room");
        Play("wait 0.5", "tap P");
        // Screenshots are looked for in the working directory; Single needs exactly one match, so
        // no earlier screenshot may be left there.
        string[] shots = Directory.GetFiles(".", "JournalScreenshot-*.png");
        Assert.Single(shots);
        Assert.Matches(@"JournalScreenshot-\d{6}\.png$", shots[0]);
    }

    [Fact]
    public void FinalWalk_BreakoutWalkToFinalBedroomSisterAndEpilogue()
    {
        // Day 5: carnival exit, dream 5, the voiced breakout walk, the sister ends day 5, Epilogue.
        Load("Room");
        Logic.SendMessage("PlayDay", 5);
        // LoadLevel places the player in the carnival at the given position. Holding RightArrow
        // for 0.5 s reaches the exit and starts dream 5 in GameState 5, and 4 s later the breakout
        // walk begins in GameState 7.
        Logic.LoadLevel("roomCarnival", new Vector3(-1, -0.8f, -4.4f));
        Play("wait 0.5", "press RightArrow", "wait 0.5");
        Assert.Equal(5, Logic.GameState);
        Play("wait 4");
        Assert.Equal(7, Logic.GameState);
        Assert.Equal(1, Var("Day5Escape"));
        GameObject girl = GameObject.Find("floatingGirl");
        Play("wait 2");
        Assert.Equal("Line 1 of conversation 36.", Text("hardsubs"));
        Assert.True(Shown("subBG"));
        Assert.True(Find<CMEngine>("DialogSystem").dialogSeen[36, 1]);
        Assert.Equal("36-1", Find<AudioSource>("floatingGirl").clip.name);
        float y = girl.transform.position.y;
        // UpArrow lifts the floating girl by more than 0.1 within 0.2 s, and 2.5 s later the 3D
        // camera sits at the first escape camera's position.
        Play("tap UpArrow", "wait 0.2");
        Assert.True(girl.transform.position.y > y + 0.1f);
        Play("wait 2.5");
        Assert.Equal(At("escapeCam1"), At("camera3D"));
        // Waits up to 40 s, in 400 steps of 0.1 s, for the walk to end in GameState 0 with
        // RightArrow still held. The final bedroom then replaces the girl, and 4 s later the
        // subtitles are empty.
        for (int i = 0; i < 400 && Logic.GameState != 0; i++) Play("wait 0.1");
        Play("release RightArrow");
        Assert.Null(GameObject.Find("floatingGirl"));
        Assert.Equal("33-FinalBedroom", Tex("levelPlane"));
        Assert.True(Find<CMEngine>("DialogSystem").dialogSeen[36, 7]);
        Play("wait 4");
        Assert.Equal("", Text("hardsubs"));

        // Talking to the sister sets day5done, and walking left for 2 s from there loads Epilogue.
        Talk("triggerSister");
        Assert.Equal(1, Var("day5done"));
        Walk("LeftArrow", "2");
        Assert.Equal("Epilogue", Scene);
    }

    [Fact]
    public void Epilogue_LinesWithSpaceFadeAtLine14ThenCredits()
    {
        // Conversation 35 line by line, the colour fade at line 14, then EndCredits.
        Load("Epilogue");
        Play("wait 1.1");
        Assert.Equal("Line 1 of conversation 35.", Text("Epilogue"));
        Assert.Equal("35-1", Find<AudioSource>("Epilogue").clip.name);
        for (int i = 2; i <= 14; i++) Play("tap Space");
        Assert.Equal("Line 14 of conversation 35.", Text("Epilogue"));
        Play("wait 1");
        Assert.Equal(0.5f, Find<TextMesh>("Epilogue").color.r, 1);
        Assert.Equal(0.5f, Camera.main.backgroundColor.r, 1);
        Play("tap Space");
        Assert.Equal("Line 15 of conversation 35.", Text("Epilogue"));
        Play("tap Space");
        Assert.Equal("EndCredits", Scene);
    }

    [Fact]
    public void EndCredits_MarksFinishedDeletesSaveRollsAndReturnsToKiosk()
    {
        // Movie path: finished, save deleted, roll, Kiosk after 120 s; the comedy path too, without movie.
        File.WriteAllText("JournalSave.sav", "");
        Load("EndCredits");
        Assert.Equal(1, PlayerPrefs.GetInt("JournalFinished"));
        Assert.False(File.Exists("JournalSave.sav"));
        Assert.StartsWith("Journal\n", Text("CreditRoll"));
        Assert.True(((MovieTexture)GameObject.Find("EndCredits").renderer.material.mainTexture).isPlaying);
        Assert.True(Playing("EndCredits"));
        // After 60 s the credit roll has reached y 0 to zero decimal places, and 120.1 s after the
        // load the scene returns to Kiosk.
        Play("wait 60");
        Assert.Equal(0f, At("CreditRoll").y, 0);
        Play("wait 60.1");
        Assert.Equal("Kiosk", Scene);

        File.WriteAllText("JournalSave.sav", "");
        // Comedy deletes the save too, with no errors logged by the host, and the next Room load
        // sees GameFinished as 1 in the dialog variables.
        Load("Comedy");
        Assert.False(File.Exists("JournalSave.sav"));
        Assert.Empty(Host.Errors);
        Load("Room");
        Assert.Equal(1, (int)GlobalStorage.dialogVariables["GameFinished"]);
    }

    [Fact]
    public void Ending_TitlesFadeInTurnThenAnyKeyGoesToKiosk()
    {
        // Titles fade in turn; keys count only once the last title is up.
        Load("Ending");
        Assert.Equal(0f, Alpha("titleText1"), 2);
        Play("wait 3");
        Assert.True(Alpha("titleText1") > 0.3f);
        Assert.True(Playing("sndIntro1"));
        Assert.Equal(0f, Alpha("titleText2"), 2);
        Play("tap Space");
        Assert.Equal("Ending", Scene);
        Play("wait 7");
        Assert.True(Alpha("titleText2") > 0.3f);
        // At 3 + 7 + 18.2 = 28.2 s after the load, the logo and the fourth title are at full
        // alpha, and Return then goes to Kiosk.
        Play("wait 18.2");
        Assert.Equal(1f, Find<GUITexture>("titleLogo").color.a, 2);
        Assert.Equal(1f, Alpha("titleText4"), 2);
        Play("tap Return");
        Assert.Equal("Kiosk", Scene);
    }

    [Fact]
    public void Comedy_Classroom3TvPlaysTheSongWithTimedSubtitlesAndSteps()
    {
        // Classroom 3's TV loads Comedy; subtitles and steps follow the song's time.
        Load("Room");
        // The player is placed in classroom 3 by the TV; after 0.6 s, touching it and pressing
        // Action loads Comedy.
        Logic.LoadLevel("roomClass3", new Vector3(-1, -2.1f, 4.3f));
        Play("wait 0.6", "touch triggerTV", "tap Space");
        Assert.Equal("Comedy", Scene);
        // Times count from the Comedy load. One subtitle shows at 2 s. Another shows at 14 s, with
        // IndieDude at x -36.47 walking on track 0 and the sidewalk texture scrolled past 0.2. The
        // camera reaches y -10 at 27 s.
        Play("wait 2");
        Assert.Equal("My principles prevent me", Text("Subtitle"));
        Play("wait 12");
        Assert.Equal("And if poor taste in headwear", Text("Subtitle"));
        Assert.Equal(-36.47f, At("IndieDude").x, 1);
        Assert.Equal("walking", Find<SkeletonAnimation>("IndieDude").state.Playing(0));
        Assert.True(GameObject.Find("Sidewalk").renderer.material.mainTextureOffset.x > 0.2f);
        Play("wait 13");
        Assert.Equal(-10f, At("Main Camera").y, 2);
    }

    [Fact]
    public void ShooterSample_VolleysHomeExpireHitAndRestart()
    {
        // Volleys of three; rockets expire after 5 s; a hit explodes the Player; Restart reloads.
        Load("Main (C#)");
        // 1.6 s after loading, one volley of three rockets exists. They are still there 4.8 s
        // later, at 6.4 s, and gone 0.3 s after that, which fits their 5 s lifetime.
        Play("wait 1.6");
        Rocket[] first = Object.FindObjectsOfType(typeof(Rocket)).Cast<Rocket>().ToArray();
        Assert.Equal(3, first.Length);
        Play("wait 4.8");
        // A destroyed rocket is expected to compare equal to null through UnityEngine.Object,
        // which is how both Assert.All checks tell live rockets from destroyed ones.
        Assert.All(first, r => Assert.True(r != null));
        Play("wait 0.3");
        Assert.All(first, r => Assert.True(r == null));
        // Waits up to 20 s, in 200 steps of 0.1 s, for a rocket to hit and remove the Player; the
        // explosion clone left behind is gone 1.6 s later.
        for (int i = 0; i < 200 && GameObject.Find("Player") != null; i++) Play("wait 0.1");
        Assert.Null(GameObject.Find("Player"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Play("wait 1.6");
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Play("point Restart", "click");
        Assert.NotNull(GameObject.Find("Player"));

        // The JS scene is checked the same way but more briefly: a volley exists by 0.5 s, and
        // Restart reloads the same scene and destroys that volley.
        Load("Main (JS)");
        Play("wait 0.5");
        first = Object.FindObjectsOfType(typeof(Rocket)).Cast<Rocket>().ToArray();
        Assert.Equal(3, first.Length);
        Play("point Restart", "click");
        Assert.Equal("Main (JS)", Scene);
        Assert.All(first, r => Assert.True(r == null));
    }

    [Fact]
    public void SceneProps_EachPropAnimatesItsObject()
    {
        // The Props scene seen on the screen; the room's camera, music, footsteps and paper bursts driven in place.
        Load("Props");
        Play("wait 1");
        // Play with look returns a text description of what is on screen, one entry per object
        // with its state, and the asserts search that text.
        string look = Play("look");
        Assert.Contains("shown firstSprite", look);
        Assert.DoesNotContain("secondSprite", look);
        Assert.Contains("shown character: characterFrameB", look);
        Assert.Contains("light lamp: intensity 1.41", look);
        Assert.Contains("shown animated: animated at (-2.00, 0.51, 0.00) turned (0.00, 0.00, 91.50) scaled (1.51, 1.51, 1.00)", look);
        Assert.Contains("shown trailerTV: trailerTV at (0.00, 0.00, -0.83)", look);
        Assert.Contains("shown bridgeWalker: bridgeWalker at (-3.97, -0.05, 10.00)", look);
        Assert.Contains("shown ropeWalker: ropeWalker at (-3.97, -0.19, 20.00)", look);
        // After Flip and 2 s, the sprites and the character frame have swapped, the lamp is at
        // 0.80, and both walkers have moved 4 units in x, from -3.97 to 0.03.
        GameObject.Find("flipper").SendMessage("Flip");
        Play("wait 2");
        look = Play("look");
        Assert.Contains("shown character: characterFrameA", look);
        Assert.Contains("light lamp: intensity 0.80", look);
        Assert.Contains("shown secondSprite", look);
        Assert.DoesNotContain("firstSprite", look);
        Assert.Contains("shown bridgeWalker: bridgeWalker at (0.03, -0.50, 10.00)", look);
        Assert.Contains("shown ropeWalker: ropeWalker at (0.03, -0.50, 20.00)", look);

        Load("Room");
        AudioSource bgm = Find<AudioSource>("sndBGM");
        // The music is stopped first so that TriggerBookCover can be seen starting it; PlayTrack 3
        // then picks music3, and -1 stops playback.
        bgm.Stop();
        Quaternion cover = GameObject.Find("BookCover").transform.rotation;
        GameObject.Find("camera3D").SendMessage("TriggerBookCover");
        Assert.True(bgm.isPlaying);
        bgm.SendMessage("PlayTrack", 3);
        Assert.Equal("music3", bgm.clip.name);
        bgm.SendMessage("PlayTrack", -1);
        Assert.False(bgm.isPlaying);
        // SetType 2 picks the footsteps2 clip. FirePaperParticles 0 spawns the right-hand paper
        // burst, which is gone 8 s after the call.
        GameObject.Find("sndFootsteps").SendMessage("SetType", 2);
        Assert.Equal("footsteps2", Find<AudioSource>("sndFootsteps").clip.name);
        Logic.SendMessage("FirePaperParticles", 0);
        Play("wait 1");
        Assert.NotEqual(cover, GameObject.Find("BookCover").transform.rotation);
        Assert.NotNull(GameObject.Find("paperParticlesRight(Clone)"));
        Play("wait 7");
        Assert.Null(GameObject.Find("paperParticlesRight(Clone)"));
    }
}
