using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class DialogueTests : GameTest
{
    private static CMEngine Engine { get { return Find<CMEngine>("DialogSystem"); } }

    private static GameLogic Logic { get { return Find<GameLogic>("Player"); } }

    private static string Text(string name)
    {
        return Find<TextMesh>(name).text;
    }

    private static bool Shown(string name)
    {
        return GameObject.Find(name).renderer.enabled;
    }

    private static object Day(string key)
    {
        return GlobalStorage.globalVariables[key];
    }

    // Plays a conversation through the engine to its end, picking the given menu items in turn.
    private static void Talk(int conversation, params int[] picks)
    {
        int pick = 0;
        Engine.StartConversation(conversation);
        for (int state = Engine.PullNextLine(); state != 0; state = Engine.PullNextLine())
        {
            if (state == 2) Engine.SelectConversationMenu(picks[pick++]);
        }
    }

    // Opens the mother's day-1 conversation (13) on its first line, as roomLivingRoom does.
    private static void StartMother()
    {
        Load("Room");
        Play("wait 0.5");
        Logic.EnterDialog(13);
        Host.Step();
    }

    private static void Taps(int count)
    {
        for (int i = 0; i < count; i++) Play("tap Space");
    }

    // Conditions written with and, or and = keep only the links they allow (conversation 22).
    [Fact]
    public void ConditionsWithAndOrPickTheRightLinks()
    {
        Load("Room");
        int[][] cases = { new[] { 0, 0, 5 }, new[] { 1, 0, 1 }, new[] { 1, 1, 5 }, new[] { 0, 1, 5 } };
        foreach (int[] c in cases)
        {
            Engine.globalVariables["Day3TheftActive"] = c[0];
            Engine.globalVariables["Day3TheftReported"] = c[1];
            Engine.StartConversation(22);
            Assert.Equal(1, Engine.PullNextLine());
            Assert.Equal(c[2], Engine.currentLineID);
        }
    }

    // A menu pick takes a zero-based index into the valid links, marks that line seen and runs its script.
    [Fact]
    public void MenuSelectionTakesAZeroBasedIndexAndRunsTheLineScript()
    {
        Load("Room");
        Engine.globalVariables["Day3TheftActive"] = 1;
        Engine.StartConversation(22);
        Engine.PullNextLine();
        Assert.Equal(2, Engine.PullNextLine());
        Assert.Equal(new[] { 2, 3 }, Engine.validLinks.ToArray());
        Engine.SelectConversationMenu(1);
        Assert.Equal("Line 3 of conversation 22.", Engine.currentLine.dialogText);
        Assert.True(Engine.dialogSeen[22, 3]);
        Assert.False(Engine.dialogSeen[22, 2]);
        Assert.Equal(1, GlobalStorage.dialogVariables["Day3TheftDenied"]);
        Assert.Equal(0, GlobalStorage.dialogVariables["Day3GlobeReturned"]);
        Assert.Equal(1, Engine.PullNextLine());
        Assert.Equal(4, Engine.currentLineID);
    }

    // A once-only choice is gone afterwards, so the remaining link plays without a menu.
    [Fact]
    public void OnceOnlyLineLeavesTheMenuOnceChosen()
    {
        StartMother();
        Play("tap Space", "tap Space", "tap Space");
        Assert.Equal("Line 3 of conversation 13.", Text("newDialogText"));
        Assert.False(Engine.dialogAvailable[13, 3]);
        Play("tap Space");
        Assert.StartsWith("Line 2 of conversation 13.", Text("newDialogText"));
        Play("tap Space");
        Assert.Equal("Line 4 of conversation 13.", Text("newDialogText"));
        Assert.Equal(1, Find<DialogSystem>("DialogSystem").chatMapperState);
        Assert.False(Shown("newDialogChoiceBox"));
    }

    // An empty-text line is passed through: its script (Day1Done) runs and the conversation ends.
    [Fact]
    public void EmptyLineIsPassedThroughAndRunsItsScript()
    {
        StartMother();
        Play("tap Space", "tap Space", "tap RightArrow");
        Taps(5);
        Assert.Equal("Line 7 of conversation 13.", Text("newDialogText"));
        Assert.Equal(0, Day("day1done"));
        Play("tap Space");
        Assert.True(Engine.dialogSeen[13, 9]);
        Assert.Equal(1, Day("day1done"));
        Assert.Equal(0, Logic.GameState);
        Assert.False(Shown("newDialogBox"));
        Assert.False(Shown("newDialogText"));
    }

    // Day2Done to Day5Done reach the Player only once all the variables of that day are 1.
    [Fact]
    public void DayChecksMessageThePlayerOnceAllTheirVariablesAreSet()
    {
        Load("Room");
        Talk(1);
        Assert.Equal(0, Day("day2done"));
        Talk(15);
        Assert.Equal(1, Day("day2done"));
        Talk(20);
        Talk(7, 1);
        Assert.Equal(0, Day("day3done"));
        Talk(39, 0);
        Talk(22, 1);
        Assert.Equal(1, Day("day3done"));
        Talk(30);
        Talk(28);
        Assert.Equal(0, Day("day4done"));
        Talk(28);
        Assert.Equal(1, Day("day4done"));
        Assert.Equal(0, Day("day5done"));
        Talk(38);
        Assert.Equal(1, Day("day5done"));
        Assert.Empty(Host.Errors);
    }

    // A script stores whole numbers as int and its SendMessage carries a number to the Player.
    [Fact]
    public void ScriptStoresIntsAndItsMessageCarriesItsNumber()
    {
        Load("Room");
        Engine.conversationSet[2].dialogSet[1].code = "Variables[\"SecretEndingChain\"] = 2; SendMessage(\"PlayDay\", Variables[\"SecretEndingChain\"])";
        Talk(2);
        Assert.IsType<int>(GlobalStorage.dialogVariables["SecretEndingChain"]);
        Assert.Equal(2, Day("gameDay"));
        Assert.True(Shown("extraTape"));
        Assert.Empty(Host.Errors);
    }

    // The save written on a room change brings back day, flags, variables and seen lines at start.
    [Fact]
    public void SaveOnRoomChangeIsRestoredAtStart()
    {
        Load("Room");
        Talk(13, 0, 0);
        Logic.PlayDay(3);
        Talk(1);
        Play("wait 0.5", "touch triggerLeftExit", "wait 0.5");
        Assert.True(File.Exists("JournalSave.sav"));
        GlobalStorage.globalVariables = new Hashtable();
        GlobalStorage.dialogVariables = new Hashtable();
        Load("Room");
        Assert.Equal(3, Day("gameDay"));
        Assert.Equal(1, Day("day1done"));
        Assert.Equal(0, Day("day2done"));
        Assert.Equal(1, GlobalStorage.dialogVariables["Day2RelationshipDone"]);
        Assert.True(Engine.dialogSeen[13, 3]);
        Assert.True(Engine.dialogSeen[1, 2]);
        Assert.False(Engine.dialogSeen[13, 8]);
        Assert.False(Engine.dialogAvailable[13, 3]);
        Assert.Empty(Host.Errors);
    }

    // A save holding a type the binder does not list is refused; the same save without it loads.
    [Fact]
    public void SaveHoldingAnUnlistedTypeIsRefused()
    {
        Hashtable save = new Hashtable();
        foreach (string key in new[] { "day1done", "day2done", "day3done", "day4done", "day5done", "Day5Escape" }) save[key] = 0;
        save["gameDay"] = 4;
        save["dialogSeen"] = new bool[100, 200];
        save["dialogAvailable"] = new bool[100, 200];
        foreach (bool foreign in new[] { false, true })
        {
            if (foreign) save["extra"] = new ArrayList { 1 };
            using (Stream stream = File.Open("JournalSave.sav", FileMode.Create)) new BinaryFormatter().Serialize(stream, save);
            Host.Reset();
            Load("Room");
            Assert.Equal(foreign ? 1 : 4, Day("gameDay"));
            Assert.Equal(foreign, Host.Errors.Any(e => e is SerializationException));
        }
    }

    // The choice highlight wraps round both ways and Action picks the highlighted choice.
    [Fact]
    public void ChoicesWrapLeftAndRight()
    {
        StartMother();
        Play("tap Space", "tap Space");
        Vector3 first = Find<TextMesh>("newDialogChoice0").transform.position + new Vector3(0, -0.1f, 0);
        Vector3 second = Find<TextMesh>("newDialogChoice1").transform.position + new Vector3(0, -0.1f, 0);
        Transform overlay = GameObject.Find("newDialogOverlay").transform;
        Assert.Equal(first, overlay.position);
        Play("tap LeftArrow");
        Assert.Equal(second, overlay.position);
        Play("tap RightArrow");
        Assert.Equal(first, overlay.position);
        Play("tap LeftArrow", "tap Space");
        Assert.Equal("Line 4 of conversation 13.", Text("newDialogText"));
        Assert.False(Shown("newDialogOverlay"));
        Assert.False(Shown("newDialogChoice0"));
    }

    // A key menu shows its choices in the key boxes, not the plain menu, and hides them after the pick.
    [Fact]
    public void KeyChoicesUseTheKeyBoxes()
    {
        StartMother();
        Play("tap Space", "tap Space", "tap RightArrow");
        Taps(4);
        Assert.Equal("Key 7", Text("keyDialogChoice0"));
        Assert.Equal("Key 8", Text("keyDialogChoice1"));
        Assert.True(Shown("keyDialogBox0") && Shown("keyDialogBox1") && Shown("keyDialogOverlay"));
        Assert.False(Shown("keyDialogBox2"));
        Assert.False(Shown("newDialogChoiceBox") || Shown("newDialogOverlay"));
        Play("tap RightArrow");
        Vector3 second = Find<TextMesh>("keyDialogChoice1").transform.position + new Vector3(-0.1f, 0, 0);
        Assert.Equal(second, GameObject.Find("keyDialogOverlay").transform.position);
        Play("tap Space");
        Assert.Equal("Line 8 of conversation 13.", Text("newDialogText"));
        Assert.False(Shown("keyDialogBox0") || Shown("keyDialogBox1") || Shown("keyDialogOverlay"));
    }

    // Each actor shows its portrait, actor 2 hides it and an unlisted actor keeps the last one.
    [Fact]
    public void PortraitsFollowTheActor()
    {
        StartMother();
        Renderer image = GameObject.Find("newDialogPortImage").renderer;
        Assert.Equal("portrait-mother", image.material.mainTexture.name);
        Play("tap Space");
        Assert.Equal("portrait-girl", image.material.mainTexture.name);
        Play("tap Space", "tap RightArrow", "tap Space", "tap Space");
        Assert.False(image.enabled || Shown("newDialogPortBox"));
        DialogSystem ds = Find<DialogSystem>("DialogSystem");
        string[] names = { "elena", null, "mother", "girl", "mrsmartin", "catherine", "anne", "keith", "trevor", "parkkeeper", "tramp", "charityshopman", "policewoman" };
        for (int actor = 1; actor <= 13; actor++)
        {
            if (names[actor - 1] == null) continue;
            ds.ShowCMPortraits(actor);
            Assert.Equal("portrait-" + names[actor - 1], image.material.mainTexture.name);
        }
        string[] late = { "priest", "father", "nurse" };
        for (int i = 0; i < 3; i++)
        {
            ds.ShowCMPortraits(19 + i);
            Assert.Equal("portrait-" + late[i], image.material.mainTexture.name);
        }
        ds.ShowCMPortraits(14);
        Assert.True(image.enabled);
        Assert.Equal("portrait-nurse", image.material.mainTexture.name);
    }

    // Line text breaks at | and wraps at 60 characters with a five-newline gap.
    [Fact]
    public void TextBreaksAtBarsAndWrapsAtSixtyCharacters()
    {
        StartMother();
        Assert.Equal("Line 1 of conversation 13.", Text("newDialogText"));
        Play("tap Space");
        Assert.Equal("Line 2 of conversation 13.\nIt has a second row.\nAnd a\n\n\n\n\nthird.", Text("newDialogText"));
    }

    // Journal pages stay within 1 to 10 and the markers show only where paging is possible.
    [Fact]
    public void JournalPagesStopAtBothEnds()
    {
        Load("Room");
        Play("wait 0.5", "touch triggerJournal", "tap Space");
        JournalRecap recap = Find<JournalRecap>("blankJournal");
        Assert.Equal(3, Logic.GameState);
        Play("tap LeftArrow");
        Assert.Equal(1, recap.currentPage);
        Assert.StartsWith("\nWednesday", Text("textSide1"));
        Assert.False(Shown("backMarker"));
        Assert.True(Shown("forwardMarker"));
        for (int i = 0; i < 10; i++) Play("tap RightArrow");
        Assert.Equal(10, recap.currentPage);
        Assert.True(Shown("backMarker"));
        Assert.False(Shown("forwardMarker"));
        Play("tap LeftArrow");
        Assert.Equal(9, recap.currentPage);
        Assert.StartsWith("\nSunday", Text("textSide1"));
        Assert.True(Shown("forwardMarker"));
    }

    // A day's seen lines fill its first page side by side, then its second page; unseen lines are left out.
    [Fact]
    public void DayHalvesShowSeenLinesOnTheirSides()
    {
        Load("Room");
        for (int line = 1; line <= 7; line++)
        {
            Engine.dialogSeen[36, line] = line != 2;
            Engine.conversationSet[36].dialogSet[line].dialogText += string.Concat(Enumerable.Repeat(" word", 70));
        }
        Engine.dialogSeen[38, 19] = true;
        Play("wait 0.5", "touch triggerJournal", "tap Space");
        for (int i = 0; i < 8; i++) Play("tap RightArrow");
        string[] sides = { Text("textSide1"), Text("textSide2"), null, null };
        Play("tap RightArrow");
        sides[2] = Text("textSide1");
        sides[3] = Text("textSide2");
        string[] heads = { "Line 1 of conversation 36.", "Line 3 of", "Line 4 of", "Line 5 of", "Line 6 of", "Line 7 of", "Line 19 of" };
        int[] side = { 0, 0, 1, 1, 2, 2, 3 };
        for (int h = 0; h < heads.Length; h++)
        {
            for (int s = 0; s < 4; s++) Assert.Equal(s == side[h], sides[s].Contains(heads[h]));
        }
        Assert.StartsWith("\nSunday", sides[0]);
        Assert.DoesNotContain("Line 2 of", string.Concat(sides));
    }
}
