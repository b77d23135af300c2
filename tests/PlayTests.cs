/*
 * Drives whole scenes through the GameTest harness to check gameplay. The checks cover desk props
 * by day, the kiosk idle timer, trigger prompts, level swaps, interior scaling, options, the final
 * walk, comedy subtitles, menus, saves, dialog and the intro credits. Each test loads a scene,
 * steps it with the commands passed to Play or with Host.Step, then asserts on found objects,
 * PlayerPrefs, GlobalStorage or Host.Errors. PlayerPrefs and the save file outlive a Load, so some
 * tests clear or reset them before the next scene.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// Reads renderer visibility, not active state. GameObject.Find returns null for a missing or
    /// inactive object, so the call then throws rather than returning false.
    /// </summary>
    private static bool Shown(string name)
    {
        return GameObject.Find(name).renderer.enabled;
    }

    private static float Walk(Transform girl, string key, float seconds)
    {
        // Formats the duration with the invariant culture so the wait command always gets a dot
        // decimal, e.g. "wait 2.5", whatever the machine locale.
        Play("press " + key, "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), "release " + key);
        // Returns the girl's z shifted by 16, so every range in the final-walk test is in this
        // shifted frame.
        return girl.position.z + 16f;
    }

    // Desk props show from their day on, both after PlayDay and at the start of a loaded save.
    [Fact]
    public void DeskPropsBuildUpByDayAndMatchTheLoadedDay()
    {
        string[] props = { "extraTape", "extraPostIt", "extraPlaster", "extraStamp", "extraRuler", "extraPaperclip" };
        int[] from = { 2, 3, 4, 4, 5, 5 };
        for (int day = 1; day <= 5; day++)
        {
            Load("Room");
            // A freshly loaded Room must show the props of the previous day, with day 1 treated as
            // 1. For day 3, Max(1, 2) = 2, so only extraTape (from day 2) is shown before PlayDay.
            for (int i = 0; i < props.Length; i++) Assert.Equal(Math.Max(1, day - 1) >= from[i], Shown(props[i]));
            Find<GameLogic>("Player").PlayDay(day);
            Host.Step();
            // After PlayDay(3) and one step, extraTape and extraPostIt are shown and the day-4 and
            // day-5 props stay hidden.
            for (int i = 0; i < props.Length; i++) Assert.Equal(day >= from[i], Shown(props[i]));
        }
        Assert.Empty(Host.Errors);
    }

    // Kiosk mode: countdown from 70 s idle, Kiosk at 90 s, movement and Action reset the timer.
    [Fact]
    public void KioskCountdownShowsFrom70sReloadsKioskAt90sAndInputResetsIt()
    {
        // Kiosk mode is read from PlayerPrefs, so it must be set before the scene loads.
        PlayerPrefs.SetInt("JournalKioskMode", 1);
        Load("Room");
        GUIText message = Find<GUIText>("kioskMessage");
        GUITexture background = Find<GUITexture>("kioskBG");
        Play("wait 69.5");
        Assert.False(message.enabled);
        // Total idle is now 74.5 s, past the 70 s threshold, and the countdown text at that moment
        // reads 15 seconds.
        Play("wait 5");
        Assert.True(message.enabled && background.enabled);
        Assert.Equal("No Movement Detected\nRestarting in\n15 seconds", message.text);
        Play("tap RightArrow");
        Assert.False(message.enabled || background.enabled);
        // Measured from the RightArrow tap, 75 s is past 70 but short of 90. The scene must still
        // be Room with the message back.
        Play("wait 75");
        Assert.Equal("Room", Scene);
        Assert.True(message.enabled);
        Play("tap Space");
        Assert.False(message.enabled);
        // 89 s after the Space tap keeps Room. The next 1.5 s reaches 90.5 s and must switch to
        // Kiosk, which shows that Action restarted the count.
        Play("wait 89");
        Assert.Equal("Room", Scene);
        Play("wait 1.5");
        Assert.Equal("Kiosk", Scene);
    }

    // Trigger prompts follow keyboardMode, skip non-trigger names and both exits, and hide on leaving.
    [Fact]
    public void TriggersShowThePromptOfTheLastDeviceExceptExitsAndLeavingHidesIt()
    {
        Load("Room");
        Find<GameLogic>("Player").LoadLevel("roomParkEntrance", new Vector3(-1, 0.39f, 3));
        Play("wait 0.5", "touch triggerParkDoor");
        // Before any key is pressed the UpArrow prompt is shown and the keyboard prompt arrowUpKey
        // is not.
        Assert.True(Shown("UpArrow"));
        Assert.False(Shown("arrowUpKey"));
        Play("leave triggerParkDoor");
        Assert.False(Shown("UpArrow") || Shown("arrowUpKey"));
        // Tapping RightArrow switches keyboardMode, so the same trigger now shows arrowUpKey
        // instead.
        Play("tap RightArrow", "touch triggerParkDoor");
        Assert.True(Shown("arrowUpKey"));
        Assert.False(Shown("UpArrow"));
        // particleLeaf is not a trigger name, so touching it must show no prompt.
        Play("leave triggerParkDoor", "touch particleLeaf");
        Assert.False(Shown("UpArrow") || Shown("arrowUpKey"));
        Play("leave particleLeaf", "touch triggerRightExit");
        // Touching the right exit loads roomHouse onto the player, and the exit itself shows no
        // prompt.
        Assert.NotNull(Find<GameLogic>("Player").GetComponent("roomHouse"));
        Assert.False(Shown("UpArrow") || Shown("arrowUpKey"));
    }

    // Each room brings its level's exits, triggers and scenery and takes them away with it.
    [Fact]
    public void RoomsBringAndTakeAwayTheirOwnLevels()
    {
        Load("Room");
        GameLogic logic = Find<GameLogic>("Player");
        logic.LoadLevel("roomParkTree", new Vector3(-1, -0.8f, 0));
        // Walks left then right for equal times so the player ends back in roomParkTree, and the
        // fountain level must not have been spawned yet.
        Play("wait 0.5", "press LeftArrow", "wait 1.5", "release LeftArrow", "press RightArrow", "wait 1.5", "release RightArrow");
        Assert.NotNull(logic.GetComponent("roomParkTree"));
        Assert.Null(GameObject.Find("levelParkFountain(Clone)"));
        // A longer walk left crosses into roomParkFountain, which leaves the player at z above 5.
        Play("press LeftArrow", "wait 4", "release LeftArrow");
        Assert.NotNull(logic.GetComponent("roomParkFountain"));
        Assert.True(logic.transform.position.z > 5);

        logic.LoadLevel("roomSchoolyard", new Vector3(-1, -0.8f, 3.8f));
        Play("wait 0.5");
        // Play returns the harness output. This message proves the schoolyard level brings no
        // triggerSchoolDoor.
        Assert.Equal("no trigger triggerSchoolDoor in this scene\n", Play("touch triggerSchoolDoor"));
        Assert.NotNull(logic.GetComponent("roomSchoolyard"));

        logic.LoadLevel("roomBikeSheds", new Vector3(-1, -0.8f, 3.4f));
        Play("wait 0.5", "touch particleCrow", "wait 0.5");
        GameObject crow = GameObject.Find("sceneryCrow");
        // Records the crow's current texture so a later frame can be compared, showing its
        // animation advances after being touched.
        string frame = crow.renderer.material.mainTexture.name;
        Play("wait 0.25");
        Assert.NotEqual(frame, crow.renderer.material.mainTexture.name);
        Play("wait 1");
        // One second later the crow has settled at height 3.3, checked to two decimals.
        Assert.Equal(3.3f, crow.transform.position.y, 2);

        logic.PlayDay(3);
        // day3done is set by hand after PlayDay(3), so roomCharityExternal spawns its paper
        // particles on load.
        GlobalStorage.globalVariables["day3done"] = 1;
        logic.LoadLevel("roomCharityExternal", new Vector3(-1, -1.2f, 4.4f));
        Play("wait 0.5");
        Assert.NotNull(GameObject.Find("paperParticlesLeft(Clone)"));
        Assert.Empty(Host.Errors);
    }

    // An interior room scales the player and its speed by 1.5; the next background resets both.
    [Fact]
    public void InteriorRoomMagnifiesPlayerSizeAndSpeedAndNewBackgroundResetsThem()
    {
        Load("Room");
        GameLogic logic = Find<GameLogic>("Player");
        Transform player = logic.transform;
        Transform sprite = logic.playerSprite.transform;
        CharacterMotor motor = Find<CharacterMotor>("Player");
        Play("wait 0.5");
        // The normal sideways speed is 4; the interior room multiplies it by 1.5 to 6.
        Assert.Equal(4f, motor.movement.maxSidewaysSpeed);
        logic.LoadLevel("roomPostInternal", new Vector3(-1f, -0.6f, 0f));
        Play("wait 0.5");
        Assert.Equal(6f, motor.movement.maxSidewaysSpeed);
        Assert.Equal(1.5f, sprite.localScale.y, 3);
        float z = player.position.z;
        Play("press RightArrow", "wait 0.5", "release RightArrow");
        // The expected displacement is -3.1: speed 6 for 31/60 of a second, with the negative sign
        // showing that RightArrow lowers z here.
        Assert.Equal(-6f * 31 / 60f, player.position.z - z, 2);
        Play("tap LeftArrow");
        // Facing left flips the sprite's x scale to -1.5, keeping the magnified size.
        Assert.Equal(-1.5f, sprite.localScale.x, 3);
        Play("tap RightArrow");
        Assert.Equal(1.5f, sprite.localScale.x, 3);
        // Loading roomBedroom must return speed to 4 and scale to 1.
        logic.LoadLevel("roomBedroom", new Vector3(-1f, -0.6f, 0f));
        Play("wait 0.5");
        Assert.Equal(4f, motor.movement.maxSidewaysSpeed);
        Assert.Equal(1f, sprite.localScale.y, 3);
        Assert.Empty(Host.Errors);
    }

    // Volume and resolution wrap around; Apply saves the settings and Options.Start applies them.
    [Fact]
    public void OptionsCycleVolumeAndResolutionWithWrapAndApplySavesWhatStartApplies()
    {
        Load("Room");
        Play("tap Escape", "wait 0.6", "point optionsSettings", "click");
        TextMesh volume = Find<TextMesh>("optionsVolume");
        TextMesh resolution = Find<TextMesh>("optionsResolution");
        // Volume starts at 10 and resolution at 1280X720.
        Assert.Equal("Volume - 10", volume.text);
        Assert.Equal("Resolution - 1280X720", resolution.text);
        Play("point optionsVolume", "click");
        // One click wraps volume from 10 to 0, and two more reach 2.
        Assert.Equal("Volume - 0", volume.text);
        Play("click", "click");
        Assert.Equal("Volume - 2", volume.text);
        Play("point optionsResolution", "click");
        // Resolution cycles 1280X720 to 1920X1080, then wraps to 800X600.
        Assert.Equal("Resolution - 1920X1080", resolution.text);
        Play("click");
        Assert.Equal("Resolution - 800X600", resolution.text);
        Play("point optionsFullscreen", "click", "point optionsApply", "click");
        Assert.Equal(800, PlayerPrefs.GetInt("JournalWidth"));
        Assert.Equal(600, PlayerPrefs.GetInt("JournalHeight"));
        Assert.Equal(1, PlayerPrefs.GetInt("JournalFullscreen"));
        Assert.Equal(2, PlayerPrefs.GetInt("JournalVolume"));
        // After Apply the menu is back on its top page: optionsResume exists and the settings
        // items are gone.
        Assert.True(GameObject.Find("optionsResume") != null && GameObject.Find("optionsVolume") == null);

        // Resets screen and volume so the Kiosk load can only match the saved prefs by applying
        // them. A volume of 2 becomes 0.2.
        Screen.SetResolution(1280, 720, false);
        AudioListener.volume = 1f;
        Load("Kiosk");
        Assert.Equal(800, Screen.width);
        Assert.Equal(600, Screen.height);
        Assert.True(Screen.fullScreen);
        Assert.Equal(0.2f, AudioListener.volume, 3);
    }

    // Final walk: each leap zone lands past its partner, cameras follow regions, subtitles 1-7 play once and are marked seen.
    [Fact]
    public void FinalWalkLeapsZonesSwitchesCamerasAndShowsEachSubtitleOnce()
    {
        Load("Room");
        Find<GameLogic>("Player").PlayBreakout();
        Play("wait 6");
        GameObject escape = GameObject.Find("escapeSystem");
        Transform girl = GameObject.Find("floatingGirl").transform;
        AudioSource voice = girl.GetComponent<AudioSource>();
        CMEngine engine = Find<CMEngine>("DialogSystem");
        TextMesh subs = Find<TextMesh>("hardsubs");
        Transform cam = Camera.main.transform;
        // Checks subtitle line n of conversation 36, its drop-shadow copy, and the seen flags.
        // Line n must be marked seen and line n + 1 not yet, which proves each line plays once and
        // in order.
        Action<int> line = n =>
        {
            Assert.Equal("Line " + n + " of conversation 36.", subs.text);
            Assert.Equal(subs.text, Find<TextMesh>("hardsubsDrop").text);
            Assert.True(engine.dialogSeen[36, n]);
            Assert.False(engine.dialogSeen[36, n + 1]);
        };
        // In the first region the camera sits at z -16.
        Assert.Equal(-16f, cam.position.z, 3);

        Assert.InRange(Walk(girl, "RightArrow", 2f), 1.15f, 1.25f);
        line(1);
        Assert.True(Shown("subBG") && voice.isPlaying);
        Assert.Equal("36-1", voice.clip.name);
        // The clip must have just started, between 0.15 and 0.5 s, so the line was triggered
        // during the last walk.
        Assert.InRange(voice.time, 0.15f, 0.5f);

        Assert.InRange(Walk(girl, "RightArrow", 2.5f), 6.6f, 6.9f);
        Assert.Equal(-8f, cam.position.z, 3);
        // Walking back left for 0.45 s from about 6.7 lands at about 2.4. That jump is the leap
        // zone sending the girl past its partner.
        Assert.InRange(Walk(girl, "LeftArrow", 0.45f), 2.3f, 2.46f);
        Assert.InRange(Walk(girl, "RightArrow", 4f), 8.7f, 9.05f);
        line(2);
        Assert.InRange(Walk(girl, "RightArrow", 2.5f), 10.2f, 10.6f);
        Assert.Equal(0f, cam.position.z, 3);
        line(3);

        Assert.InRange(Walk(girl, "RightArrow", 7f), 17.6f, 17.95f);
        Assert.Equal(8f, cam.position.z, 3);
        // Walking back left from about 17.8 lands near 14.2, yet the camera stays at 8. Region
        // cameras therefore do not switch back on a leap.
        Assert.InRange(Walk(girl, "LeftArrow", 0.6f), 14.1f, 14.25f);
        Assert.Equal(8f, cam.position.z, 3);
        Assert.InRange(Walk(girl, "RightArrow", 5f), 20.2f, 20.6f);
        line(4);

        Assert.InRange(Walk(girl, "RightArrow", 6.5f), 26.4f, 26.9f);
        Assert.Equal(16f, cam.position.z, 3);
        Assert.InRange(Walk(girl, "LeftArrow", 0.7f), 23.8f, 23.95f);
        Assert.Equal(16f, cam.position.z, 3);

        Assert.InRange(Walk(girl, "RightArrow", 2f), 27.2f, 27.6f);
        line(5);
        Assert.InRange(Walk(girl, "RightArrow", 3.2f), 29.2f, 29.6f);
        line(6);
        Assert.InRange(Walk(girl, "RightArrow", 2.6f), 30.91f, 31f);
        line(7);
        // escapeSystem stays active up to the seventh line; half a second more walking right turns
        // it off.
        Assert.True(escape.activeSelf);
        Walk(girl, "RightArrow", 0.5f);
        Assert.False(escape.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // Comedy subtitle follows the seeked song time; animation steps do not rerun after seeking back.
    [Fact]
    public void ComedySubtitleAndStepsFollowTheSongTimeAndStepsRunOnce()
    {
        Load("Comedy");
        AudioSource song = Find<AudioSource>("Song");
        TextMesh subtitle = Find<TextMesh>("Subtitle");
        Transform cam = Camera.main.transform;
        song.time = 50f;
        // Seeking the song and stepping once updates the subtitle, both forward to 50 s and back
        // to 4 s.
        Host.Step();
        Assert.Equal("And that cannot be okay", subtitle.text);
        song.time = 4f;
        Host.Step();
        Assert.Equal("From purchasing this title", subtitle.text);
        song.time = 90f;
        Play("wait 0.6");
        Assert.True(Shown("GameDesign"));
        // The step at 90 s shows GameDesign and moves the camera to y -10.
        Assert.Equal(-10f, cam.position.y, 2);
        song.time = 110f;
        Play("wait 0.6");
        Assert.Equal("It's easy now to understand\nyour lust for their acclaim", subtitle.text);
        Assert.False(Shown("GameDesign"));
        Assert.Equal(-20f, cam.position.y, 2);
        // Seeking back to 90 s updates the subtitle. The camera stays at -20 and GameDesign stays
        // hidden, because steps already run do not run again.
        song.time = 90f;
        Play("wait 0.6");
        Assert.Equal("He wears one every day", subtitle.text);
        Assert.False(Shown("GameDesign"));
        Assert.Equal(-20f, cam.position.y, 2);
        song.time = 195f;
        Host.Step();
        // At 195 s, past the last subtitle, the text is empty.
        Assert.Equal("", subtitle.text);
    }

    // Title menu Up/Down stop at the first and last items.
    [Fact]
    public void KioskMenuStopsAtItsEnds()
    {
        Load("Kiosk");
        Transform circle = GameObject.Find("menuCircle").transform;
        // Two Up taps at the first item leave it there, so two Down taps reach y -4.2.
        Play("tap UpArrow", "tap UpArrow", "tap DownArrow", "tap DownArrow", "wait 0.6");
        Assert.Equal(-4.2f, circle.position.y, 2);
        Assert.Equal("Kiosk", Scene);
        // Three more Down taps stop at the last item, at y -4.95.
        Play("tap DownArrow", "tap DownArrow", "tap DownArrow", "wait 0.6");
        Assert.Equal(-4.95f, circle.position.y, 2);
        Play("tap Space");
        // Space on the last item requests quit without changing the scene.
        Assert.True(Host.QuitRequested);
        Assert.Equal("Kiosk", Scene);
    }

    // Continue does nothing without a save and loads the saved game in Room with one.
    [Fact]
    public void KioskContinueNeedsASaveAndThenLoadsIt()
    {
        Load("Kiosk");
        // Without a save file, Continue leaves the scene on Kiosk.
        Play("tap DownArrow", "tap Space", "wait 0.6");
        Assert.Equal("Kiosk", Scene);
        Assert.False(File.Exists("JournalSave.sav"));

        Load("Room");
        Find<GameLogic>("Player").PlayDay(3);
        Host.Step();
        // Clears the globals so the values asserted after Continue can only come from the save
        // written by PlayDay(3).
        GlobalStorage.globalVariables.Clear();
        Load("Kiosk");
        Play("tap DownArrow", "tap Space");
        Assert.Equal("Room", Scene);
        // Continue sets NewGame to 0. The default of 1 makes a missing key fail the check.
        Assert.Equal(0, PlayerPrefs.GetInt("NewGame", 1));
        Assert.Equal(3, (int)GlobalStorage.globalVariables["gameDay"]);
        // extraPostIt appears from day 3, so it confirms the loaded day reached the props.
        Assert.True(Shown("extraPostIt"));
        Assert.Empty(Host.Errors);
    }

    // A character talks only while the player is free: holding Action during the talk does not restart its line.
    [Fact]
    public void CharacterTalksOnlyWhilePlayable()
    {
        Load("Room");
        GameLogic logic = Find<GameLogic>("Player");
        logic.PlayDay(2);
        logic.LoadLevel("roomStaffRoom", new Vector3(-1, -1.8f, 4.3f));
        // Space is pressed after touching Mrs Martin and held for 0.8 s.
        Play("wait 0.5", "touch triggerMrsMartin", "press Space", "wait 0.8");
        Assert.Equal(1, logic.GameState);
        Assert.Equal(16, Find<CMEngine>("DialogSystem").currentConversationID);
        // The dialog audio time between 0.1 and 1 s shows the line began at the press and was not
        // restarted while Space stayed held.
        Assert.InRange(Find<AudioSource>("DialogSystem").time, 0.1f, 1f);
        Assert.Empty(Host.Errors);
    }

    // Intro: the sixth cut slides textPersonD and textVoices, the seventh removes both.
    [Fact]
    public void IntroSixthCutSlidesTheVoicesCreditAndSeventhRemovesIt()
    {
        Load("Intro");
        // Samples both credits at 36.9 s, compares them at 39.9 s, and expects them gone by 43.9
        // s.
        Play("wait 36.9");
        float personD = GameObject.Find("textPersonD").transform.position.x;
        float voices = GameObject.Find("textVoices").transform.position.x;
        Play("wait 3");
        Assert.True(GameObject.Find("textPersonD").transform.position.x > personD);
        Assert.True(GameObject.Find("textVoices").transform.position.x > voices);
        Play("wait 4");
        Assert.Null(GameObject.Find("textPersonD"));
        Assert.Null(GameObject.Find("textVoices"));
    }
}
