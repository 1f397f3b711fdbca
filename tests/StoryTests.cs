// Dialogue, expressions, the route on start, auto and skip, choices and endings.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds route tables of CSV rows, starts play through Go or a new Play, drives it with
/// Do commands and frames, then checks the live MainScript, the saved prefs and the printed Lines.
/// </summary>
public class StoryTests
{
    // A dialogue row and a command row, in the 15 columns of the route tables.
    static string L(string who, string text, string lily = "", string nym = "", string vicky = "") { return "1," + who + "," + text + new string(',', 10) + lily + "," + nym + "," + vicky; }
    /// <summary>
    /// Columns are type 0, command 3, amount 5 and extra 7, with Lily's expression in column 12,
    /// matching L; 14 commas make 15 cells, and type defaults to 3, the command row type.
    /// </summary>
    static string C(string command, string extra = "", string amount = "", string type = "3", string lily = "") { return type + ",,," + command + ",," + amount + ",," + extra + ",,,,," + lily + ",,"; }
    static Dictionary<string, string[]> Start(params string[] rows) { return new Dictionary<string, string[]> { ["StartScene"] = rows }; }

    /// <summary>
    /// Appending Initialize=1 keeps the title from writing its default settings over the given
    /// prefs; the chain then waits, starts the game and waits the given seconds so row 0 is on
    /// screen.
    /// </summary>
    static Play Go(Dictionary<string, string[]> routes, string wait, params string[] prefs)
    {
        return new Play(routes, prefs.Append("Initialize=1").ToArray()).Do("wait 0.5", "start", "wait " + wait);
    }

    static int Row { get { return Play.Main.currentRow; } }

    /// <summary>
    /// Character ids traced here: 1 Lily, 2 You, 3 You (Thinking), 4 no name, 5 takes its name from
    /// column 3, 8 Vicky, 9 Nym, 991, 998 and 999 print "???", and 77 logs an error first.
    /// </summary>
    [Fact]
    public void SpeakersFontsSpeedAndLog()
    {
        using Play p = Go(Start(L("1", "One"), L("1", "Again"), L("2", "Two"), L("3", "Three"), L("4", "Four"), "1,5,Five,Stranger" + new string(',', 11),
            L("8", "Eight"), L("9", "Nine"), L("991", "A"), L("998", "B"), L("999", "C"), L("77", "D")), "2", "TextSpeed=0.2");
        MainScript ms = Play.Main;
        // A saved TextSpeed of 0.2 gives a read delay of 0.032 s per step.
        Assert.Equal(0.032f, ms.dialogue.readDelay, 4);
        // Clearing the font shows whether the next row, the same speaker, assigns it again.
        ms.nameFont.font = null;
        p.Do("");
        Assert.Null(ms.nameFont.font); // same name: no font change
        p.Do("");
        Assert.Same(ms.FontYou, ms.nameFont.font);
        // Six presses pass Three, Four, Five, Eight and Nine and stop on A, id 991, which uses
        // Lily's font.
        p.Do("", "", "", "", "", "");
        Assert.Same(ms.FontLily, ms.nameFont.font);
        // Id 998 uses Vicky's font.
        p.Do("");
        Assert.Same(ms.FontVicky, ms.nameFont.font);
        p.Do("", "");
        // Lines starting with "--" come from the harness, not from dialogue.
        Assert.Equal(new[] { "Lily: One", "Lily: Again", "You: Two", "You (Thinking): Three", "Four", "Stranger: Five", "Vicky: Eight", "Nym: Nine",
            "???: A", "???: B", "???: C", "Name int not found, using ???", "???: D" }, p.Lines.Where(l => !l.StartsWith("--")));
        DialogueLogStuff[] log = ms.contentHolder.GetComponentsInChildren<DialogueLogStuff>();
        // Each log entry keeps the raw id, including the unknown 77.
        Assert.Equal(new[] { 1, 1, 2, 3, 4, 5, 8, 9, 991, 998, 999, 77 }, log.Select(e => e.myCharmOld));
        // Entry 7 is Nym's "Nine", whose log icon is myCharm6 rather than Lily's myCharm1.
        Assert.True(log[7].myCharm6.activeSelf && !log[7].myCharm1.activeSelf);
    }

    [Fact]
    public void FirstPressFinishesDebounceAndWaiterBlocks()
    {
        string line = "A fairly long line that reads out slowly.";
        using Play p = Go(Start(L("1", line), L("2", "Next."), L("1", line), L("2", "Then."), C("Wait", "", "2"), L("1", "After.")), "1.7", "TextSpeed=0.1");
        MainScript ms = Play.Main;
        // At 0.1 speed the long line is still typing after 1.7 s.
        Assert.True(ms.dialogue.reading);
        // A space press while typing shows the whole line at once but keeps the row.
        Input.PressKey(KeyCode.Space); p.Host.Frames(1); Input.ReleaseKey(KeyCode.Space); p.Host.Frames(2);
        Assert.Equal((false, "Lily: " + line), (ms.dialogue.reading, p.Lines.Last()));
        p.Do("");
        Assert.Equal(0, Row); // within 0.14 s of the last press: ignored
        p.Do("");
        Assert.Equal(1, Row);
        // Scrolling advances like a press and starts the second long line.
        p.Do("scroll");
        Assert.Equal(2, Row);
        Assert.True(ms.dialogue.reading);
        // A click at (0, -100) finishes the typing line without advancing.
        p.Do("mouse 0 -100 down", "mouse 0 -100 up");
        Assert.Equal((false, 2), (ms.dialogue.reading, Row));
        // This advances to "Then." and then onto the Wait row, which sets waiter.
        p.Do("mouse 0 -100 down", "mouse 0 -100 up", "", "wait 0.2");
        Assert.True(ms.waiter > 0);
        // While waiter runs, presses, scrolls and clicks all leave the row on 4.
        p.Do("", "scroll", "mouse 0 -100 down", "mouse 0 -100 up");
        Assert.Equal(4, Row);
        // Once the 2 s wait is over the row moves on by itself and waiter returns to 0.
        p.Do("wait 1");
        Assert.Equal((5, 0), (Row, ms.waiter));
    }

    [Fact]
    public void EmptyCellsType99AndUnknownType()
    {
        using Play p = Go(Start("1,9,First,,,2.5,1.5,7,,,,3,,,", "," + ",Second" + new string(',', 12), "99" + new string(',', 14),
            "5,,Bad" + new string(',', 12), "1,,After" + new string(',', 12)), "2");
        MainScript ms = Play.Main;
        // The first row's extra and Z are read as it shows.
        Assert.Equal((7, 3f), (ms.Extra, ms.Z));
        p.Do("");
        // Row 1 has empty cells, so type, character, amount and timing carry over from row 0,
        // while extra drops to 0 and Z to 999.
        Assert.Equal((1, 9, 2.5f, 1.5f, 0, 999f), (ms.Type, ms.Character, ms.Amount, ms.Timing, ms.Extra, ms.Z));
        Assert.Equal("Nym: Second", p.Lines.Last());
        // Type 99 passes on without a press, and the unknown type 5 stops on row 3 with an error.
        p.Do("", "wait 0.5");
        Assert.Equal((3, "error, no type assigned in column 2"), (Row, p.Lines.Last()));
        p.Do("");
        // The empty character cell still carries Nym over.
        Assert.Equal("Nym: After", p.Lines.Last());
    }

    [Fact]
    public void LogKeepsTheLatestTwentyEntries()
    {
        using Play p = Go(Start(Enumerable.Range(1, 25).Select(i => L("1", "Line " + i)).ToArray()), "2", "TextSpeed=0.99");
        for (int i = 0; i < 24; i++) p.Do("");
        Assert.Equal("Lily: Line 25", p.Lines.Last());
        Assert.Equal(Enumerable.Range(6, 20).Select(i => "Line " + i), Play.Main.contentHolder.GetComponentsInChildren<DialogueLogStuff>().Select(e => e.dialogue.text));
    }

    /// <summary>
    /// Collects each mouth sprite shown while the line types, for at most 90 frames.
    /// </summary>
    static HashSet<Sprite> WhileReading(Play p, SpriteRenderer mouth)
    {
        HashSet<Sprite> seen = new HashSet<Sprite>();
        for (int i = 0; i < 90 && Play.Main.dialogue.reading; i++) { seen.Add(mouth.sprite); p.Host.Frames(1); }
        return seen;
    }

    [Fact]
    public void ExpressionsMouthsAndOneLineTags()
    {
        using Play p = Go(Start(L("1", "Watch my mouth move while this reads.", "angry", "base"), C("AddJitter"), L("999", "Jitter line read slowly."),
            C("AddWave"), L("998", "Wave line read slowly.", "", "", "happy"), L("8", "Plain.")), "1.3", "TextSpeed=0.1");
        for (int i = 0; i < 30 && Play.Main == null; i++) p.Host.Frames(1);
        MainScript ms = Play.Main;
        // Tracks the smallest x scale each holder reaches during the first ten frames.
        float lily = 1f, nym = 1f;
        for (int i = 0; i < 10; i++)
        {
            p.Host.Frames(1);
            lily = Mathf.Min(lily, ms.LilyHolder.localScale.x);
            nym = Mathf.Min(nym, ms.NymHolder.localScale.x);
        }
        Assert.True(lily < nym && nym < 1f); // the speaker gets the stronger punch, and the only sound
        // The expression change plays changeSprite exactly once.
        Assert.Single(ms.SoundEffects.oneShots, c => c == ms.changeSprite);
        // "angry" picks Lily's body and eyes 1, with a mouth set starting at mouth 4; "base" picks
        // Nym's body 0, and Nym's mouth set holds mouth 2 at index 2.
        Assert.Equal(new[] { ms.LilySprite[1], ms.LilyEyesSprite[1], ms.LilyMouthSprite[4], ms.NymSprite[0], ms.NymMouthSprite[2] },
            new[] { ms.LilySpriter.sprite, ms.LilyEyesSpriter.sprite, ms.lilyMouthSpritesToUse[0], ms.NymSpriter.sprite, ms.nymMouthSpritesToUse[2] });
        // Lily's mouth cycles through exactly the first three sprites of her set while typing.
        Assert.Equal(ms.lilyMouthSpritesToUse.Take(3).ToHashSet(), WhileReading(p, ms.LilyMouthSpriter));
        p.Do("");
        // Id 999 is voiced as Nym, and AddJitter adds a j tag to the next line.
        Assert.Equal("<v=Nym><j>Jitter line read slowly.", ms.dialogue.Text);
        // Nym's mouth shows only sprites from indices 1 and 2 of the set.
        Assert.Superset(ms.nymMouthSpritesToUse.Skip(1).Take(2).ToHashSet(), WhileReading(p, ms.NymMouthSpriter));
        p.Do("");
        // Id 998 is voiced as Vicky, "happy" picks her body 7, and AddWave adds a w tag.
        Assert.Equal(("<v=Vicky><w>Wave line read slowly.", ms.VickySprite[7]), (ms.dialogue.Text, ms.VickySpriter.sprite));
        Assert.Superset(ms.vickyMouthSpritesToUse.Skip(1).Take(2).ToHashSet(), WhileReading(p, ms.VickyMouthSpriter));
        p.Do("");
        // Each tag lasts one line: the next line has only the voice tag.
        Assert.Equal("<v=Vicky>Plain.", ms.dialogue.Text);
        // The log keeps the text without any tags.
        Assert.Equal(new[] { "Jitter line read slowly.", "Wave line read slowly.", "Plain." }, ms.contentHolder.GetComponentsInChildren<DialogueLogStuff>().Skip(1).Select(e => e.dialogue.text));
    }

    [Fact]
    public void MainSceneStartsTheRouteThatTheSavedKeysPick()
    {
        using Play p = new Play(Scenes.Routes.ToDictionary(r => r, r => new[] { L("4", r) }));
        // Prefs persist across calls, and each load must reset endingToLoad to 0.
        string Load(params string[] prefs)
        {
            foreach (string kv in prefs) PlayerPrefs.SetInt(kv.Split('=')[0], int.Parse(kv.Split('=')[1]));
            p.Lines.Clear();
            Engine.LoadScene(Scenes.Main);
            Assert.Equal(0, PlayerPrefs.GetInt("endingToLoad"));
            return p.Lines.Single(l => l.StartsWith("-- route: ")).Substring(10);
        }
        // Each three-digit code loads the Branch route whose name starts with it.
        foreach (int code in new[] { 111, 112, 121, 122, 211, 212, 221, 222, 311, 312, 321, 322, 411, 412, 421, 422 })
            Assert.Equal(Scenes.Routes.Single(r => r.StartsWith("Branch" + code + "_")), Load("endingToLoad=" + code));
        Assert.Equal("TrueEnding", Load("endingToLoad=17"));
        Assert.True(Play.Main.loadingRoute);
        Assert.Equal("SecretEnding", Load("endingToLoad=18"));
        // With no keys saved, the game starts from StartScene and loadingRoute is false.
        Assert.Equal("StartScene", Load());
        Assert.False(Play.Main.loadingRoute);
        // SecretEndingUnlocked alone picks SecretEnding but is not counted as a loaded route.
        Assert.Equal("SecretEnding", Load("SecretEndingUnlocked=1"));
        Assert.False(Play.Main.loadingRoute);
        // An endingToLoad of 17 takes precedence over the saved secret unlock.
        Assert.Equal("TrueEnding", Load("endingToLoad=17"));
        // Ending18 also being saved sends play to EndScene and sets ENDGAME.
        Assert.Equal("EndScene", Load("Ending18=1"));
        Assert.Equal(1, PlayerPrefs.GetInt("ENDGAME"));
        // With ENDGAME now 1 and the older keys still saved, a plain load gives StartScene again.
        Assert.Equal("StartScene", Load());
    }

    [Fact]
    public void Type4RowsRunOnlyOnALoadedRoute()
    {
        // The same two rows serve both routes, so only the way each route was reached differs.
        string[] rows = { C("AddJitter", type: "4", lily: "happy"), L("2", "Line.") };
        using Play p = new Play(new Dictionary<string, string[]> { ["StartScene"] = rows, ["Branch111_ConfessAlien"] = rows }, "Initialize=1");
        // A route loaded through an ending code runs the type-4 row: the next line gets jitter and
        // Lily's "happy" body, sprite 7.
        p.Do("wait 0.5", "ending 111", "wait 2");
        Assert.Equal("<v=You><j>Line.", Play.Main.dialogue.Text);
        Assert.Same(Play.Main.LilySprite[7], Play.Main.LilySpriter.sprite);
        // Loading the main scene with no code plays StartScene, where the type-4 row is passed
        // over.
        Engine.LoadScene(Scenes.Main);
        p.Host.Frames(5);
        Assert.Equal("<v=You>Line.", Play.Main.dialogue.Text);
        Assert.Null(Play.Main.LilySpriter.sprite);
    }

    [Fact]
    public void AutoAndSkip()
    {
        using Play p = Go(Start(Enumerable.Range(1, 20).Select(i => L("2", "Line " + i)).ToArray()), "2", "TextSpeed=0.99", "AutoSpeed=0.5");
        MainScript ms = Play.Main;
        // The count starts at 6, so the asserted 15 to 19 frames include those six.
        int f = 6;
        for (p.Do("auto"); Row == 0 && f < 60; f++) p.Host.Frames(1);
        Assert.InRange(f, 15, 19);
        // The next auto advance takes the same 15 to 19 frames.
        for (f = 0; Row == 1 && f < 60; f++) p.Host.Frames(1);
        Assert.InRange(f, 15, 19);
        // A second "auto" turns it off, so a full second later the row is still 2.
        p.Do("auto", "wait 1");
        Assert.Equal(2, Row);
        p.Do("skip");
        // Skip runs time and both sound sources at 2.5x and enables forwardScript.
        Assert.Equal((2.5f, true, 2.5f, 2.5f), (Time.timeScale, ms.forwardScript.enabled, ms.sounds1.pitch, ms.sounds4.pitch));
        int row = Row;
        // 16 frames at skip speed pass 3 to 5 rows.
        p.Host.Frames(16);
        Assert.InRange(Row - row, 3, 5);
        Assert.Contains("You: Line " + (Row + 1), p.Lines);
        // Unskip restores every value changed by skip.
        p.Do("unskip");
        Assert.Equal((1f, false, 1f, 1f), (Time.timeScale, ms.forwardScript.enabled, ms.sounds1.pitch, ms.sounds4.pitch));
        row = Row;
        // Auto is off, so without skip nothing advances.
        p.Do("wait 1");
        Assert.Equal(row, Row);
    }

    [Fact]
    public void ChoiceLeadsToABranchWhoseEndingIsRecorded()
    {
        // Extra 0 selects the first four-sign choice.
        var routes = Start(L("1", "Good morning."), C("ShowChoice", "0"), L("3", "Where to?"));
        // The branch ends on CG 11 and then Ender.
        routes["Branch3_MeetTheGang"] = Play.Branch(L("8", "Hi all."), C("StartCG", "11"), L("4", "The end."), C("Ender"));
        using Play p = Go(routes, "2");
        MainScript ms = Play.Main;
        Assert.Equal("Lily: Good morning.", p.Lines.Last());
        // The choice shows and the next row's line prints together.
        p.Do("", "wait 0.5");
        Assert.Equal(new[] { "-- choice: 1) Date | 2) LilyOnTheRun | 3) MeetTheGang | 4) SuspiciousLily", "You (Thinking): Where to?" }, p.Lines.TakeLast(2));
        // The sign's transform, sampled for its sway.
        Transform sign = ms.myChoice.transform.GetChild(0).GetChild(2);
        HashSet<float> angles = new HashSet<float>();
        for (int i = 0; i < 20; i++) { p.Host.Frames(1); angles.Add(sign.localEulerAngles.z); }
        p.Do("");
        Assert.Equal((true, 2), (angles.Count > 10, Row)); // the signs sway; input is blocked
        // Sign 3 loads the MeetTheGang branch.
        p.Do("pick 3", "wait 1");
        Assert.Equal("-- route: Branch3_MeetTheGang", p.Lines.Last());
        p.Do("wait 0.5");
        Assert.Equal(("Vicky: Hi all.", 2), (p.Lines.Last(), Row));
        p.Do("", "wait 3.2");
        // The choice signs are removed once the branch plays.
        Assert.Equal(("The end.", 0), (p.Lines.Last(), ms.myChoice.transform.childCount));
        Assert.Equal((ms.CGImages[11], MainScript.name2), (MainScript.CGImage.sprite, ms.name)); // the CG and the CG name box
        p.Do("");
        while (ms.enderBoard == null) p.Host.Frames(1);
        Assert.Equal(0f, Time.timeScale); // until the ad stand-in answers
        p.Host.Frames(1);
        // One frame later time runs again and the failed video is logged.
        Assert.Equal((1f, "Error: Video failed to show"), (Time.timeScale, p.Lines.Last()));
        // Skip has no effect while the ending board is shown.
        p.Do("wait 1", "skip");
        Assert.Equal((1f, false), (Time.timeScale, ms.skipping));
        // CG 11 records Ending11, marks it as new and unlocks achievement 11.
        Assert.Equal((1, true, "YOUR_ACHIEVEMENT_ID_11"), (PlayerPrefs.GetInt("Ending11"), ms.enderBoard.GetComponent<EndingStuff>().newEnding.activeSelf, GooglePlayManager.Instance.unlocked.Last()));
        // After 6 s the game returns to the title scene.
        p.Do("wait 6");
        Assert.Equal("-- scene: Title Screen New", p.Lines.Last());
    }

    [Fact]
    public void SignsAreGreyedWhenAllTheirEndingsAreSeen()
    {
        var routes = Start(C("ShowChoice", "0"), L("3", "Where?"));
        routes["Branch4_SuspiciousLily"] = Play.Branch(C("ShowChoice", "4"), L("3", "Now?"));
        routes["Branch42_DontOpenBag"] = Play.Branch(C("ShowChoice", "42"), L("3", "Last?"));
        using Play p = Go(routes, "2.5", "Ending1=1", "Ending2=1", "Ending3=1", "Ending4=1", "Ending13=1", "Ending15=1", "Ending16=1", "Ending17=1", "TrueEndingUnlocked=1");
        float[] Alphas() { return Play.Main.myChoice.GetComponentsInChildren<SignBehavior>().Where(s => s != null).Select(s => s.myText.color.a).ToArray(); }
        // Alpha 0.4 marks a greyed sign and 1 an open one; only the first sign of the opening
        // choice is greyed.
        Assert.Equal(new[] { 0.4f, 1f, 1f, 1f }, Alphas());
        p.Do("pick 4", "wait 2");
        Assert.Equal(new[] { 0.4f, 1f }, Alphas());
        p.Do("pick 2", "wait 2");
        // Choice 42 shows three signs, with the first and third greyed.
        Assert.Equal(new[] { 0.4f, 1f, 0.4f }, Alphas());
    }

    [Fact]
    public void SecretUnlockComesBeforeTrueThenTheEndScene()
    {
        // CG 17 then Ender, with Endings 1 to 16 and 18 saved.
        var routes = Start(C("StartCG", "17"), C("Ender"));
        routes["EndScene"] = new[] { L("4", "Fin.") };
        using Play p = Go(routes, "2", Enumerable.Range(1, 16).Select(i => "Ending" + i + "=1").Append("Ending18=1").ToArray());
        p.Do("wait 7.5");
        // Ending 17 unlocks the secret ending first, and the true ending stays locked.
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("Ending17"), PlayerPrefs.GetInt("SecretEndingUnlocked"), PlayerPrefs.GetInt("TrueEndingUnlocked")));
        p.Do("wait 7");
        // Later the EndScene route plays and then the main scene loads again.
        Assert.Equal(new[] { "-- route: EndScene", "-- scene: " + Scenes.Main }, p.Lines.Where(l => l.StartsWith("--")).TakeLast(2));
        Assert.Equal(1, PlayerPrefs.GetInt("ENDGAME"));
    }

    [Fact]
    public void RepeatedEndingGetsStarsAndTrueUnlocks()
    {
        using Play p = Go(Start(C("StartCG", "16"), C("Ender")), "2", "Ending8=1", "Ending12=1", "Ending16=1", "Unlock=1");
        p.Do("wait 5");
        EndingStuff board = Play.Main.enderBoard.GetComponent<EndingStuff>();
        // A repeat ending is not marked new, its badge stays at scale one, and the achievement is
        // unlocked again.
        Assert.Equal((false, Vector3.one, "YOUR_ACHIEVEMENT_ID_16"), (board.newEnding.activeSelf, board.endImages[16].transform.localScale, GooglePlayManager.Instance.unlocked.Last()));
        Assert.NotNull(GameObject.Find("stars(Clone)"));
        Assert.DoesNotContain("Error: Video failed to show", p.Lines); // "Unlock" set: no ad
        p.Do("wait 2");
        // With Endings 8, 12 and 16 saved, the true ending unlocks but the secret one stays
        // locked.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("TrueEndingUnlocked"), PlayerPrefs.GetInt("SecretEndingUnlocked")));
    }

    [Fact]
    public void GoreCgSwapAndPlaceholder()
    {
        using Play p = Go(Start(C("StartCG", "10"), C("StartCG", "0"), L("4", "Done.")), "3", "GoreToggle=1");
        MainScript ms = Play.Main;
        Assert.Same(ms.CGImages[19], MainScript.CGImage.sprite);
        p.Do("wait 3");
        Assert.Same(ms.CGImagePlaceholder, MainScript.CGImage.sprite);
    }
}
