/*
 * Runs route tables built from one-row helpers through the start scene, and checks what
 * MainScript's stage commands leave behind: sprites, sounds, music clips and volumes, fades, gore
 * and shake options, and moves. Start waits 0.5 on the title, applies the settings commands,
 * starts the route and waits 3 more. Each test then advances with the empty command and waits.
 * Clean closes each test by failing on any logged exception, error or "no receiver" line.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests
{
    // A Type 3 row running Command, and a narrator line the play stops on.
    static string C(string cmd, string target = "", string amount = "", string timing = "", string extra = "", string pos = "", string z = "", string song = "")
    {
        // The song fills the Dialogue column and z fills the Z column, with X, Y and the three
        // character columns empty; C("Move", "Vicky", timing: "0.3", pos: "CB", z: "3") gives
        // 3,,,Move,Vicky,,0.3,,CB,,,3,,, which has the header's 15 columns.
        return $"3,,{song},{cmd},{target},{amount},{timing},{extra},{pos},,,{z},,,";
    }

    /// <summary>
    /// Uses character 4 with the text as dialogue, so the text itself is the line the test later
    /// finds last in the log.
    /// </summary>
    static string M(string text) { return $"1,4,{text},,,,,,,,,,,,"; }

    // Plays rows as the start route; settings are given on the title first.
    static Play Start(string[] rows, params string[] settings)
    {
        return new Play(new Dictionary<string, string[]> { { "StartScene", rows } }).Do("wait 0.5").Do(settings).Do("start", "wait 3");
    }

    static void Clean(Play p)
    {
        Assert.DoesNotContain(p.Lines, l => l.StartsWith("Exception") || l.StartsWith("Error") || l.Contains("no receiver"));
    }

    [Fact]
    public void StageCommandsRunTheirPrefabsAndCallbacksToTheLastRow()
    {
        using Play p = Start(new[] {
            C("BGChange", extra: "3"), C("PlaySoundEffect", "Squish", "1", "", "5"), C("ReverbOn"), C("BazookaOn"),
            C("MustachesOn"), C("MustachesOff"), C("DayBushesOn"), C("NightBushesOnInstant"), C("PoliceSirens"),
            C("HashtagLoveyDovey"), C("BurnBag"), C("Smoke"), C("SmokeKill"), C("RapBeat"), M("Beat"),
            C("EndRapBeat"), C("LILYENTRANCE"), C("SmallTransition"), C("WaitNoEnd"), M("Covered"), M("End") }, "set music 0.6");
        MainScript ms = Play.Main;
        p.Do("wait 6");
        // The play is expected to stop on the narrator line after RapBeat, with the fire and the
        // rap music running.
        Assert.Equal("Beat", p.Lines.Last());
        Assert.Equal(1.4f, ms.bushesDay.GetComponent<Bushes>().treeRight.localPosition.x, 3);
        Assert.Equal(1.4f, ms.bushesNight.GetComponent<Bushes>().treeRight.localPosition.x, 3);
        Assert.NotNull(GameObject.Find("Fire(Clone)"));
        Assert.Same(ms.rapBeater.GetComponent<RapBeat>().part2, ms.BGM.clip);
        // Advancing past "Beat" runs the commands up to WaitNoEnd. The cameras are expected back
        // at size 1 with no tilt, and waiter stays 1 while "Covered" is shown.
        p.Do("", "wait 7");
        Assert.Equal(new[] { 1f, 1f, 0f }, new[] { ms.charaCam.orthographicSize, ms.Cam2Camera.orthographicSize, ms.Cam1.localEulerAngles.z });
        Assert.Null(GameObject.Find("Rap Beat(Clone)"));
        Assert.True(ms.introThing == null);
        Assert.Equal("Covered", p.Lines.Last());
        Assert.Equal(0.6f, ms.BGM.volume, 3);
        Assert.Equal(1, ms.waiter);
        p.Do("wait 5");
        Assert.Equal("End", p.Lines.Last());
        Assert.True(ms.mySmolBoy == null);
        Assert.Equal(0, ms.waiter);
        Clean(p);
        Assert.Same(ms.BGSprite[3], ms.Background.sprite);
        Assert.True(ms.reverb.enabled && ms.lilyBazooka.activeSelf);
        Assert.True(ms.vickyMustache.transform.position.y > 0f && ms.nymMustache.GetComponent<Rigidbody2D>().angularVelocity < 0f);
        Assert.Equal(1, PlayerPrefs.GetInt("Music14"));
        foreach (AudioClip clip in new[] { ms.sounds[0], ms.sounds[34], ms.sirenSound, ms.bazookaSound, ms.bushesSound, ms.transitionSound })
            Assert.Contains(clip, ms.SoundEffects.oneShots);
    }

    [Fact]
    public void MusicSetsEachClipFadesToTheSavedVolumeUnlocksAndShowsItsTitle()
    {
        string[] songs = { "Big Goof", "Gotta Run", "Organic Sampler", "Organic Orchestra", "Lovely Planet", "A Nice Day Outside",
            "A Nice Day Outside Acoustic", "Cute Beat", "Cutting Onions", "Ghost Waltz", "Lilys Spooky Night", "Payday", "Epic" };
        using Play p = Start(songs.SelectMany(s => new[] { C("FadeInBGM", timing: "0.1", song: s), M(s) })
            .Concat(new[] { C("ChangeBGM", song: "Payday"), C("Wait", amount: "1.5"), M("Changed"), C("FadeOutBGM", timing: "0.5"), M("Out") }).ToArray(),
            "set music 0.6");
        MainScript ms = Play.Main;
        Text popup = ms.musicPopup.GetComponent<ChangeDescText>().myText;
        AudioClip[] clips = { ms.BigGoof, ms.GottaRun, ms.OrganicSampler, ms.OrganicOrchestra, ms.LovelyPlanet, ms.ANiceDayOutside,
            ms.ANiceDayOutsideAcoustic, ms.CuteBeat, ms.CuttingOnions, ms.GhostWaltz, ms.LilysSpookyNight, ms.Payday, ms.Epic2 };
        // Each FadeInBGM of 0.1 is expected to end at the saved volume of 0.6 and mark Music1 to
        // Music13 in turn; only the seventh and eleventh titles are shown rewritten.
        for (int i = 0; i < songs.Length; i++)
        {
            Assert.Equal(songs[i], p.Lines.Last());
            Assert.Same(clips[i], ms.BGM.clip);
            Assert.True(ms.BGM.isPlaying);
            Assert.Equal(0.6f, ms.BGM.volume, 3);
            Assert.Equal(1, PlayerPrefs.GetInt("Music" + (i + 1)));
            Assert.Equal(i == 6 ? "A Nice Day Outside (Acoustic)" : i == 10 ? "Lily's Spooky Night" : songs[i], popup.text);
            p.Do("", "wait 0.3");
        }
        // After the last song line, the ChangeBGM to Payday is expected to be fading Epic2 out
        // before it swaps the clip.
        Assert.Same(ms.Epic2, ms.BGM.clip);
        Assert.True(ms.BGM.volume < 0.6f);
        p.Do("wait 2");
        Assert.Equal("Changed", p.Lines.Last());
        Assert.Same(ms.Payday, ms.BGM.clip);
        Assert.Equal(0.6f, ms.BGM.volume, 3);
        Assert.Equal("Payday", popup.text);
        // FadeOutBGM with timing 0.5 is expected to bring the volume to 0 within the 0.5 waited.
        p.Do("", "wait 0.5");
        Assert.Equal(0f, ms.BGM.volume, 3);
        Clean(p);
    }

    [Fact]
    public void TimeMachineLaunchesFlyersUntilStopTimeMachineClearsThem()
    {
        using Play p = Start(new[] { C("TimeMachine"), M("Flyers"), C("StopTimeMachine"), M("Stopped") }, "set music 0.6");
        MainScript ms = Play.Main;
        p.Do("wait 16");
        Assert.Equal("Flyers", p.Lines.Last());
        Assert.Same(ms.Epic2, ms.BGM.clip);
        Assert.Equal(0.6f, ms.BGM.volume, 3);
        // The flyers are counted as EndingChooser components under the character camera. After
        // StopTimeMachine none remain, and 8 children are expected to be left.
        Assert.NotEmpty(ms.charaCam.GetComponentsInChildren<EndingChooser>());
        p.Do("", "wait 0.5");
        Assert.Equal("Stopped", p.Lines.Last());
        Assert.Empty(ms.charaCam.GetComponentsInChildren<EndingChooser>());
        Assert.Equal(8, ms.charaCam.transform.childCount);
        Clean(p);
    }

    [Fact]
    public void ChangeBgmRewritesTitlesAndReportsAnUnknownName()
    {
        using Play p = Start(new[] {
            C("ChangeBGM", song: "A Nice Day Outside Acoustic"), C("Wait", amount: "1.1"), M("a"),
            C("ChangeBGM", song: "Lilys Spooky Night"), C("Wait", amount: "1.1"), M("b"),
            C("ChangeBGM", song: "Mystery Tune"), C("Wait", amount: "1.1"), M("c") }, "set music 0.5");
        MainScript ms = Play.Main;
        Text popup = ms.musicPopup.GetComponent<ChangeDescText>().myText;
        Assert.Equal("a", p.Lines.Last());
        Assert.Same(ms.ANiceDayOutsideAcoustic, ms.BGM.clip);
        Assert.Equal("A Nice Day Outside (Acoustic)", popup.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Music7"));
        p.Do("", "wait 1.5");
        Assert.Same(ms.LilysSpookyNight, ms.BGM.clip);
        Assert.Equal("Lily's Spooky Night", popup.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Music11"));
        p.Do("wait 0.5");
        Assert.Equal(0.5f, ms.BGM.volume, 3);
        p.Do("", "wait 1.5");
        // An unknown name is expected to log "Song name not recognized" just before its line,
        // leave no clip and still show the name as given.
        Assert.Equal(new[] { "Song name not recognized", "c" }, p.Lines.Skip(p.Lines.Count - 2));
        Assert.Null(ms.BGM.clip);
        Assert.Equal("Mystery Tune", popup.text);
        Clean(p);
    }

    [Fact]
    public void FadeAndFadeWithWaitPickTheirOverlayByTarget()
    {
        string[] targets = { "Scene Fader White", "Snapshot Fader", "Zoom Fade", "WhiteOut", "Snapshot", "Scene Fader" };
        // Fade amounts run from 0.1 to 0.6 in target order. FadeWithWait goes through the targets
        // reversed, and "0." + i + "5" gives 0.05 for Scene Fader up to 0.55 for Scene Fader
        // White.
        string[] rows = targets.Select((t, i) => C("Fade", t, "0." + (i + 1), "0.2")).Append(M("a"))
            .Concat(targets.Reverse().Select((t, i) => C("FadeWithWait", t, "0." + i + "5", "0.3"))).Append(M("b")).ToArray();
        using Play p = Start(rows);
        MainScript ms = Play.Main;
        System.Func<float>[] alpha = { () => ms.scenerFade.color.a, () => ms.snapshotFader.color.a, () => ms.zoomFade.color.a,
            () => ms.whiteOut.color.a, () => ms.snapshotImage.color.a, () => ms.scenerFade.color.a };
        Assert.Equal("a", p.Lines.Last());
        // Index 0 is skipped because Scene Fader White and Scene Fader share scenerFade. The later
        // Fade on Scene Fader leaves it at 0.6, the value index 5 checks; for i = 3, WhiteOut
        // holds 0.4.
        for (int i = 1; i < 6; i++) Assert.Equal(0.1f * (i + 1), alpha[i](), 3);
        Assert.Equal(0f, ms.scenerFade.color.r);
        Assert.True(ms.snapshotFader.gameObject.activeSelf && ms.zoomFade.gameObject.activeSelf && ms.whiteOut.gameObject.activeSelf);
        // The checks fit six waits of 0.3 taken in turn, 1.8 in all: the play is still on "a"
        // after 0.5 and reaches "b" by 2.0.
        p.Do("", "wait 0.5");
        Assert.Equal("a", p.Lines.Last());
        p.Do("wait 1.5");
        Assert.Equal("b", p.Lines.Last());
        Assert.Equal(0, ms.waiter);
        // The reversed amounts land as 0.55, 0.45, 0.35, 0.25 and 0.15 for indices 0 to 4; for i =
        // 1, Snapshot Fader got 0.05 + 0.1 × 4 = 0.45.
        for (int i = 0; i < 5; i++) Assert.Equal(0.05f + 0.1f * (5 - i), alpha[i](), 3);
        Assert.Equal(255f, ms.scenerFade.color.r);
        Clean(p);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void GoreAndShakeOptionsHideEffectsSwapSnapshotAndSkipTheShake(int off)
    {
        using Play p = Start(new[] { C("LilyBlood"), C("LilyBlood2"), C("VickyBlood"), C("YouStabbed"), C("LilyEatsVicky"),
            C("snapshot", extra: "17"), M("a"), C("Shake", amount: "4"), M("b") }, "toggle gore " + (off == 0 ? "on" : "off"), "toggle shake " + (off == 0 ? "on" : "off"));
        MainScript ms = Play.Main;
        foreach (GameObject gore in new[] { ms.lilyBlood, ms.vickyBlood, ms.youGetStabbed1, ms.youGetStabbed2, ms.youGetStabbed3, ms.LilyEatVicky })
            Assert.Equal(off == 0, gore.activeSelf);
        // The gore-off run shows snapshot 32 instead of 17, and the PlayerPrefs key set to 1
        // follows the snapshot shown.
        Assert.Same(ms.snapshots[off == 0 ? 17 : 32], ms.snapshotImage.sprite);
        Assert.Equal(new[] { 1 - off, off }, new[] { PlayerPrefs.GetInt("Snapshot17"), PlayerPrefs.GetInt("Snapshot32") });
        p.Do("");
        Assert.Equal("b", p.Lines.Last());
        Assert.True(ms.speedlines.activeSelf);
        // Speed lines show either way, but both cameras are expected to be off centre only when
        // shaking is on; after 2 more, everything is back at rest.
        Assert.Equal(off == 0, ms.Cam1.localPosition != Vector3.zero && ms.Cam2.localPosition != Vector3.zero);
        p.Do("wait 2");
        Assert.Equal(Vector3.zero, ms.Cam1.localPosition);
        Assert.False(ms.speedlines.activeSelf);
        Clean(p);
    }

    [Fact]
    public void MoveTakesThePositionWithOrWithoutZOrAnAbsoluteX()
    {
        using Play p = Start(new[] { C("Move", "Lily Holder", timing: "0.3", pos: "CAM A"), C("Move", "Vicky", timing: "0.3", pos: "CB", z: "3"),
            C("Move", "Nym", timing: "0.1", pos: "CAM A"), M("a"), C("Move", "Nym", "2", "0.3"), M("b") });
        MainScript ms = Play.Main;
        // Checked after Start's wait of 3, so both 0.3 moves have ended: CAM A is expected at (0,
        // 5, -10), and CB with Z 3 at (0, -5, 3).
        Assert.Equal(new Vector3(0f, 5f, -10f), ms.LilyHolder.position);
        Assert.Equal(new Vector3(0f, -5f, 3f), ms.VickyHolder.position);
        p.Do("", "wait 0.5");
        // Moving Nym with Amount 2 and no position sets x to 2 outright and keeps y and z from CAM
        // A.
        Assert.Equal(new Vector3(2f, 5f, -10f), ms.NymHolder.position);
        Clean(p);
    }
}
