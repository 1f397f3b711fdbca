// The title scene, the in-game menus, the settings and the title's extras.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The title scene is driven by panel, leave and start commands, and the main scene by in-game
/// menu, set and toggle commands.
/// </summary>
public class TitleMenusSettingsTests
{
    /// <summary>
    /// Column 0 type, 1 character, 2 text, 3 command and 5 amount; 14 commas make the 15 columns.
    /// </summary>
    static string Row(string type, string chara, string text, string command = "", string amount = "")
    {
        return type + "," + chara + "," + text + "," + command + ",," + amount + ",,,,,,,,,";
    }

    /// <summary>
    /// Lily, then You, then Lily again.
    /// </summary>
    static readonly Dictionary<string, string[]> Lines = new Dictionary<string, string[]> {
        { "StartScene", new[] { Row("1", "1", "First"), Row("1", "2", "Second"), Row("1", "1", "Third") } } };

    /// <summary>
    /// The order matches the bool arrays asserted below.
    /// </summary>
    static GameObject[] Panels(TitleScreenMenu m) { return new[] { m.options, m.endings, m.gallery, m.credits, m.music, m.artContest }; }

    /// <summary>
    /// Reads the first descendant with that name, so names must be unique under t.
    /// </summary>
    static bool Shown(Transform t, string child) { return t.GetComponentsInChildren<Transform>().First(c => c.name == child).gameObject.activeSelf; }

    static T Under<T>(GameObject panel, string name) where T : Component
    {
        return panel.GetComponentsInChildren<T>().First(c => c.name == name);
    }

    [Fact]
    public void TitleWritesDefaultsOpensSwitchesAndClosesPanelsAndStartsThroughTheTransition()
    {
        // No prefs are saved, so the title writes its defaults.
        using var p = new Play(Lines);
        TitleScreenMenu m = Scenes.menu;
        p.Do("wait 0.1");
        foreach (string k in new[] { "AutoSpeed", "MasterVolume", "SoundVolume", "MusicVolume" }) Assert.Equal(1f, PlayerPrefs.GetFloat(k));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("TextSpeed"));
        Assert.Equal(1, PlayerPrefs.GetInt("Initialize"));
        // The default resolution is the current screen width.
        Assert.Equal(Screen.width, PlayerPrefs.GetInt("wantedResolutionX"));

        p.Do("panel Options", "wait 0.2");
        Assert.Equal(new[] { true, false, false, false, false, false }, Panels(m).Select(g => g.activeSelf));
        // Opening a panel slides the menu to y = -649.
        Assert.Equal(-649f, m.myTransform.anchoredPosition.y, 2);
        p.Do("panel Music", "wait 0.3");
        Assert.Equal(new[] { false, false, false, false, true, false }, Panels(m).Select(g => g.activeSelf));
        // Opening the music panel silences the title music.
        Assert.Equal(0f, m.BGM.volume, 3);
        // No Music keys are saved, so every record is hidden.
        Assert.All(m.stopper.GetComponentsInChildren<RecordSpin>(), r => Assert.False(r.myRecord.gameObject.activeSelf));
        Assert.DoesNotContain(p.Lines, l => l.StartsWith("Error:"));
        p.Do("panel Credits", "wait 0.3");
        Assert.True(m.credits.activeSelf);
        // Leaving the music panel restores the music volume.
        Assert.Equal(1f, m.BGM.volume, 3);
        Assert.Equal(0f, m.myTransform2.localEulerAngles.y, 2);
        // An unknown panel name hides every panel.
        p.Do("panel Nope", "wait 0.3");
        Assert.All(Panels(m), g => Assert.False(g.activeSelf));
        p.Do("panel off", "wait 0.2");
        Assert.False(m.menuOn);
        // Closing the menu slides it back to y = -1254.1.
        Assert.Equal(-1254.1f, m.myTransform.anchoredPosition.y, 2);

        TitleScript title = Scenes.title;
        p.Do("leave", "wait 1");
        Assert.Equal(1.15f, title.skyHolder.localScale.x, 3);
        // Leaving turns off the rain and scales the sky to 1.15.
        Assert.False(title.rain1.enableEmission);

        p.Do("start");
        // Start blocks clicks and spawns the transition camera.
        Assert.True(title.clickBlock.activeSelf);
        Assert.NotNull(GameObject.Find("Transition Camera(Clone)"));
        p.Do("wait 1.5");
        // The main scene loads within 1.5 s, while the camera still covers it.
        Assert.Contains("-- scene: " + Scenes.Main, p.Lines);
        Assert.NotNull(GameObject.Find("Transition Camera(Clone)"));
        p.Do("wait 2");
        Assert.Null(GameObject.Find("Transition Camera(Clone)"));
        Assert.Contains("Lily: First", p.Lines);
    }

    [Fact]
    public void LaterRunKeepsSettingsShowsThemInOptionsAndMovesTheSecretBadges()
    {
        // Initialize=1 keeps these keys; unset keys stay unwritten.
        using var p = new Play(Lines, "Initialize=1", "TextSpeed=0.0", "AutoSpeed=2.0", "MusicVolume=0.5", "PlayVoices=1",
            "CamWobble=1", "GoreToggle=0", "CamShake=1", "firstStuffDone=1", "wantedResolutionX=640", "SecretEndingUnlocked=1");
        p.Do("panel Options", "wait 0.2");
        Scenes.Options o = Scenes.options;
        // No default is written, so the unset MasterVolume reads 0.
        Assert.Equal(0f, PlayerPrefs.GetFloat("MasterVolume"));
        Assert.Equal(640, PlayerPrefs.GetInt("wantedResolutionX"));
        // The saved 0.0 reads back as 0.5.
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("TextSpeed"));
        Assert.Equal("2.0", o.autoSpeed.myText.text);
        Assert.Equal(0.5f, o.music.mySlider.value);
        // PlayVoices=1 mutes voices, as 1 means off for this key.
        Assert.True(o.voices.myAudio.mute);
        // CamWobble, PlayVoices and CamShake set to 1 show as off toggles, while GoreToggle set to
        // 0 shows as on.
        Assert.Equal(new[] { false, true, false, false }, new[] { o.wobble, o.gore, o.voicesToggle, o.shake }.Select(s => s.myToggle.isOn));

        p.Do("panel Endings", "wait 0.3");
        EndingStuff badges = Under<EndingStuff>(Scenes.menu.endings, "Ending Badges");
        // The secret unlock places LoveHolder at (75, 43) and the secret badge at (95, -112).
        Assert.Equal(new Vector2(75f, 43f), badges.LoveHolder.anchoredPosition);
        Assert.Equal(new Vector2(95f, -112f), badges.secretEnd.anchoredPosition);
        p.Do("quit");
        Assert.True(p.Host.quit);
    }

    [Fact]
    public void InGameMenusHoldPlayUntilClosedAndReturnToMenuCancelsOrGoesBack()
    {
        using var p = new Play(Lines);
        p.Do("wait 0.5", "start", "wait 2");
        MainScript ms = Play.Main;
        // The options menu sets waiter, so the press after it does not advance.
        p.Do("options", "");
        Assert.Equal(1, ms.waiter);
        Assert.True(ms.optionsHolder.activeSelf);
        Assert.DoesNotContain("You: Second", p.Lines);
        p.Do("close", "wait 0.2", "log");
        Assert.False(ms.optionsHolder.activeSelf);
        Assert.True(ms.logHolder.activeSelf);
        // Pressing eye three times still leaves waiter at 1.
        p.Do("close", "wait 0.2", "eye", "eye", "eye");
        Assert.Equal(1, ms.waiter);
        Assert.True(ms.eyeMenuThing.activeSelf);
        // Closing the last menu clears waiter.
        p.Do("close", "wait 0.2");
        Assert.Equal(0, ms.waiter);
        Assert.False(ms.eyeMenuThing.activeSelf);
        p.Do("options");
        // Calling mainScreen directly also clears waiter.
        ms.mainScreen();
        Assert.Equal(0, ms.waiter);
        p.Do("");
        Assert.Contains("You: Second", p.Lines);

        p.Do("menu");
        GameObject returner = ms.menuReturnerer;
        Assert.NotNull(returner.GetComponent<MenuReturn>());
        // "no" destroys the returner and keeps the main scene.
        p.Do("menu no", "wait 0.3");
        Assert.True(returner == null);
        Assert.Same(ms, Play.Main);
        // "yes" loads the title within 1.5 s.
        p.Do("menu", "menu yes", "wait 1.5");
        Assert.NotNull(Scenes.title);
        Assert.Null(Play.Main);
        p.Do("wait 2");
        Assert.Null(GameObject.Find("Transition Camera(Clone)"));
    }

    [Fact]
    public void SettingsApplyAtOnceAndAreSavedAsTheScriptsReadThem()
    {
        using var p = new Play(Lines);
        p.Do("wait 0.5", "start", "wait 2", "set music 0.8", "set sound 0.4", "set master 0.3", "set text 0.2", "set auto 2.5");
        MainScript ms = Play.Main;
        Scenes.Options o = Scenes.options;
        Assert.Equal(0.8f, ms.BGM.volume);
        Assert.Equal(0.4f, ms.SoundEffects.volume);
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(new[] { 0.8f, 0.4f, 0.3f, 0.2f, 2.5f }, new[] { "MusicVolume", "SoundVolume", "MasterVolume", "TextSpeed", "AutoSpeed" }.Select(PlayerPrefs.GetFloat));
        // Text speed shows two decimals, auto speed one.
        Assert.Equal("0.20", o.textSpeed.myText.text);
        Assert.Equal(0.032f, ms.dialogue.readDelay, 4);
        // The options preview text gets the same 0.032 delay as the dialogue.
        Assert.Equal(0.032f, o.setTextSpeed.myText3.readDelay, 4);
        Assert.Equal("2.5", o.autoSpeed.myText.text);
        Assert.Equal(2.5f, ms.autoSpeed);

        p.Do("toggle voices off");
        Assert.True(o.voices.myAudio.mute);
        // Voices are stored inverted: muting saves 1.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayVoices"));
        p.Do("toggle voices on", "toggle gore off", "toggle shake off");
        Assert.False(o.voices.myAudio.mute);
        // "off" also saves 1 for gore and shake.
        Assert.Equal(new[] { 0, 1, 1 }, new[] { "PlayVoices", "GoreToggle", "CamShake" }.Select(PlayerPrefs.GetInt));

        RotateBackgroundCam wobble = ms.Cam2Camera.GetComponent<RotateBackgroundCam>();
        p.Do("toggle wobble off", "wait 6");
        Assert.Equal(1, PlayerPrefs.GetInt("CamWobble"));
        // Turning wobble off saves 1, stops the changer invoke and levels Cam2 after 6 s.
        Assert.False(wobble.IsInvoking("changer"));
        Assert.Equal(Vector3.zero, ms.Cam2.localEulerAngles);
        p.Do("toggle wobble on", "wait 1");
        Assert.Equal(0, PlayerPrefs.GetInt("CamWobble"));
        // Turning it on saves 0 and starts the tilt again.
        Assert.NotEqual(Vector3.zero, ms.Cam2.localEulerAngles);
    }

    [Fact]
    public void SavedSoundVolumeReachesEverySourceThatTakesIt()
    {
        // After Hello, the Shake (0.5), SmallTransition and WaitNoEnd rows run in turn.
        var routes = new Dictionary<string, string[]> { { "StartScene", new[] { Row("1", "1", "Hello"), Row("2", "", "", "Shake", "0.5"),
            Row("2", "", "", "SmallTransition"), Row("2", "", "", "WaitNoEnd"), Row("1", "1", "Behind") } } };
        using var p = new Play(routes, "Initialize=1", "MusicVolume=0.5", "SoundVolume=0.25", "MasterVolume=0.6", "PlayVoices=1");
        p.Do("wait 0.1");
        Assert.Equal(0.5f, Scenes.options.music.myAudio.volume);
        Assert.Equal(0.25f, Scenes.options.sound.myAudio.volume);
        Assert.Equal(0.6f, AudioListener.volume);
        Assert.True(Scenes.options.voices.myAudio.mute);
        // Resetting the listener volume checks that the main scene applies it again.
        AudioListener.volume = 1f;
        p.Do("start", "wait 2");
        MainScript ms = Play.Main;
        Assert.Equal(0.6f, AudioListener.volume);
        Assert.True(Scenes.options.voices.myAudio.mute);
        Assert.Equal(0.25f, ms.SoundEffects.volume);
        // sounds1 gets half the sound volume: 0.25 / 2 = 0.125.
        Assert.Equal(0.125f, ms.sounds1.volume);
        // One press runs the shake and transition rows.
        p.Do("", "wait 1.5");
        Assert.Equal(0.25f, ms.speedlines.GetComponent<Speedlines>().myAudio.volume);
        Assert.Equal(0.25f, ms.mySmolBoy.GetComponent<TransitionFade>().sound.GetComponent<AudioSource>().volume);
        p.Do("menu");
        // The menu sound scales the saved volume: 0.679 × 0.25 ≈ 0.1698.
        Assert.Equal(0.679f * 0.25f, ms.menuReturnerer.GetComponent<MenuReturn>().myAudio.volume, 4);
    }

    [Fact]
    public void TitleExtrasShowWhatWasSeenWithGoreSwapsAndReplayAnEnding()
    {
        // Only this route exists, for the replay at the end.
        var routes = new Dictionary<string, string[]> { { "Branch111_ConfessAlien", new[] { Row("1", "1", "From the start") } } };
        using var p = new Play(routes, "Ending1=1", "Ending2=1", "Snapshot17=1", "Snapshot3=1", "Music1=1", "Music3=1", "TrueEndingUnlocked=1");
        TitleScreenMenu m = Scenes.menu;
        TitleScript title = Scenes.title;
        p.Do("panel Endings", "wait 0.2");
        // Finds badges by names such as "Ending Badge 3".
        Transform Badge(string kind, int n) { return m.GetComponentsInChildren<Transform>().First(t => t.name == kind + " Badge " + n); }
        // A seen ending shows its plain image and not the gore image; unseen Ending 3 stays
        // hidden.
        Assert.True(Shown(Badge("Ending", 1), "Image"));
        Assert.False(Shown(Badge("Ending", 1), "Gore Image"));
        Assert.True(Shown(Badge("Ending", 2), "Image"));
        Assert.False(Shown(Badge("Ending", 3), "Image"));
        EndingStuff badges = Under<EndingStuff>(m.endings, "Ending Badges");
        // The true unlock places LoveHolder at (120, 43) and the true badge at (39, -115).
        Assert.Equal(new Vector2(120f, 43f), badges.LoveHolder.anchoredPosition);
        Assert.Equal(new Vector2(39f, -115f), badges.trueEnd.anchoredPosition);
        p.Do("panel Gallery", "wait 0.3");
        Assert.True(Shown(Badge("Snapshot", 17), "Image"));
        Assert.False(Shown(Badge("Snapshot", 17), "Gore Image"));
        Assert.True(Shown(Badge("Snapshot", 3), "Image"));
        Assert.False(Shown(Badge("Snapshot", 4), "Image"));
        RecordSpin[] records = m.stopper.GetComponentsInChildren<RecordSpin>();
        p.Do("record 1", "panel Music", "wait 0.3");
        // Records cannot be played before the music panel is open.
        Assert.Contains("not possible here: record 1 (the record is hidden)", p.Lines);
        // Record n is records[n-1], so Music1 and Music3 show records 0 and 2.
        Assert.Equal(new[] { true, false, true, false }, records.Take(4).Select(r => r.myRecord.gameObject.activeSelf));
        // The unlock button is shown because no Unlock key is saved.
        Assert.NotNull(GameObject.Find("Unlock Button"));

        p.Do("record 1", "wait 0.5", "record 2", "record 3");
        Assert.Contains("not possible here: record 2 (the record is hidden)", p.Lines);
        // Only the last record started keeps spinning, and hidden record 2 is refused.
        Assert.Equal(new[] { false, false, true }, records.Take(3).Select(r => r.goer));
        // Record 1 turned while it was playing.
        Assert.NotEqual(0f, records[0].myRecord.localEulerAngles.z);
        p.Do("panel Options", "wait 0.5", "panel Music", "wait 0.5");
        // Switching panels stops every record.
        Assert.All(records, r => Assert.False(r.goer));

        p.Do("cg 10");
        Assert.True(title.cgStuff.activeSelf);
        Assert.Same(title.CGImages[10], title.cgImage.sprite);
        // CG 10 sets the second artist text.
        Assert.Equal("Fernwhistle", title.artist2.Text);
        p.Do("cg off", "toggle gore off", "cg 1");
        // With gore off, CG 1 shows image 23.
        Assert.Same(title.CGImages[23], title.cgImage.sprite);
        Assert.Equal("Placeholder Artist", title.artist.Text);
        p.Do("cg off", "snap 17");
        Assert.False(title.cgStuff.activeSelf);
        Assert.True(title.snapStuff.activeSelf);
        // Snap 17 closes the CG view and shows snapshot image 32.
        Assert.Same(title.snapImages[32], title.snapImage.sprite);
        // "cg off" also closes the snapshot view.
        p.Do("cg off");
        Assert.False(title.snapStuff.activeSelf);

        p.Do("achievements");
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        // The first press only connects and shows nothing.
        Assert.Equal(0, GooglePlayManager.Instance.achievementsShown);
        p.Do("achievements");
        // The second press unlocks the achievements for the seen Endings 1 and 2 and shows them.
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_ENDING_1", "YOUR_ACHIEVEMENT_ID_ENDING_2" }, GooglePlayManager.Instance.unlocked);
        Assert.Equal(1, GooglePlayManager.Instance.achievementsShown);

        // Replaying ending 111 loads its route and then resets endingToLoad to 0.
        p.Do("ending 111", "wait 2.5");
        Assert.Contains("-- route: Branch111_ConfessAlien", p.Lines);
        Assert.Contains("Lily: From the start", p.Lines);
        Assert.Equal(0, PlayerPrefs.GetInt("endingToLoad"));
    }
}
