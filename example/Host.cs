// Unity's part and the player's: runs frames and turns typed commands into the keys, clicks and
// UI events a player gives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine and the player for a console: frames advance only inside Frames, which commands
/// and waits call, so nothing moves between lines of input. The constructor attaches three handlers
/// that Dispose detaches again.
/// </summary>
public class Host : IDisposable
{
    /// <summary>
    /// Set when the application quits; Run and Frames both stop once it is true.
    /// </summary>
    public bool quit;
    /// <summary>
    /// The choice object last announced, so a choice prints only on the frame it first appears.
    /// </summary>
    GameObject shownChoice;

    /// <summary>
    /// Output is set first and the handlers are attached before LoadScene, so the title's own load
    /// and anything it logs are already printed.
    /// </summary>
    public Host(string routesFolder, Action<string> output)
    {
        Scenes.Output = output;
        Engine.Reset();
        Scenes.Register(routesFolder);
        Application.logMessageReceived += OnLog;
        Application.quitting += OnQuit;
        Engine.sceneLoaded += OnScene;
        Engine.LoadScene(Scenes.Title);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Application.quitting -= OnQuit;
        Engine.sceneLoaded -= OnScene;
    }

    // A message the same as the one logged just before it is printed once, as Unity's console collapses repeats.
    string lastLog;
    /// <summary>
    /// Types other than Log get their type as a prefix, so a warning "x" prints as "Warning: x".
    /// The comparison uses the prefixed text, so the same message at another level still prints.
    /// </summary>
    void OnLog(string message, string stack, LogType type)
    {
        string text = type == LogType.Log ? message : type + ": " + message;
        if (text != lastLog) Scenes.Output(text);
        lastLog = text;
    }
    void OnQuit() { quit = true; }
    void OnScene(string name) { Scenes.Output("-- scene: " + name); }

    /// <summary>
    /// Stops at end of input or once quit is set; an exception of a type Command does not catch
    /// leaves Run.
    /// </summary>
    public void Run(TextReader input)
    {
        string line;
        while (!quit && (line = input.ReadLine()) != null) Command(line);
    }

    /// <summary>
    /// After each frame, the main scene's current choice is compared with the one last announced. A
    /// new one prints its signs numbered from 1, the numbers pick expects, e.g. "-- choice: 1) Date
    /// | 2) EndDate".
    /// </summary>
    public void Frames(int count)
    {
        for (int i = 0; i < count && !quit; i++)
        {
            Engine.Frame();
            GameObject choice = Scenes.main != null ? Scenes.main.myChoice : null;
            if (choice != shownChoice && choice != null)
                Scenes.Output("-- choice: " + string.Join(" | ", Signs().Select((s, n) => (n + 1) + ") " + s.myText.text)));
            // Also set to null when the choice goes away, so the same object shown again later is
            // announced again.
            shownChoice = choice;
        }
    }

    /// <summary>
    /// Seconds become frames at the target rate, or at 30 when none is set: 0.2 s at 30 gives 6
    /// frames, and 0.5 s gives 15.
    /// </summary>
    public void Wait(float seconds) { Frames((int)Math.Round(seconds * (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30))); }

    /// <summary>
    /// The signs under the current choice in hierarchy order, or an empty list when there is no
    /// main scene or no choice; pick then fails with an ArgumentOutOfRangeException that Command
    /// reports.
    /// </summary>
    List<SignBehavior> Signs()
    {
        GameObject choice = Scenes.main != null ? Scenes.main.myChoice : null;
        return choice == null ? new List<SignBehavior>() : choice.GetComponentsInChildren<SignBehavior>().Where(s => s != null).ToList();
    }

    /// <summary>
    /// Invariant culture keeps "0.5" meaning one half under any system locale; text that is not a
    /// number throws FormatException.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public void Command(string line)
    {
        // Runs of spaces count as one. The verb is the first word and arg is the rest joined by
        // single spaces, so "panel  music" gives verb panel and arg music.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = w.Length > 0 ? w[0] : "";
        string arg = w.Length > 1 ? string.Join(" ", w.Skip(1)) : "";
        MainScript ms = Scenes.main;
        TitleScript title = Scenes.title;
        Scenes.Options o = Scenes.options;
        try
        {
            switch (verb)
            {
                // An empty line is a tap of Space held for exactly one frame.
                case "": Input.PressKey(KeyCode.Space); Frames(1); Input.ReleaseKey(KeyCode.Space); break;
                // Returns so the wait is not followed by the usual 0.2 s.
                case "wait": Wait(Number(arg)); return;
                case "scroll": Input.Scroll(-0.1f); break;
                // LeftControl stays held across later commands until unskip releases it.
                case "skip": Input.PressKey(KeyCode.LeftControl); break;
                case "unskip": Input.ReleaseKey(KeyCode.LeftControl); break;
                case "auto": ms.autoOn(); break;
                case "options": ms.OptionsMenu(); break;
                case "log": ms.LogMenu(); break;
                case "eye": ms.EyeMenu(); break;
                case "close": ms.OptionsMenuOff(); break;
                case "menu":
                    // With no arg this opens the return prompt; "yes" confirms through the
                    // prompt's MenuReturn and any other arg cancels. Fill leaves menuReturnerer
                    // unset, so before the prompt opens this throws NullReferenceException, which
                    // is reported.
                    if (arg == "") ms.ReturnToMenu();
                    else if (arg == "yes") ms.menuReturnerer.GetComponent<MenuReturn>().go();
                    else ms.menuReturnerer.GetComponent<MenuReturn>().cancel();
                    break;
                // Numbering is 1-based: "pick 2" takes index 1.
                case "pick": Signs()[(int)Number(arg) - 1].meLaster(); break;
                case "start": title.StartGame(); break;
                case "ending": title.loadEnding((int)Number(arg)); break;
                case "panel": if (arg == "off") Scenes.menu.MenuOff(); else Scenes.menu.MenuStuff(arg); break;
                case "cg":
                    if (arg == "off") { title.CGOff(); break; }
                    title.CGShow((int)Number(arg));
                    // Even numbers pass the first name and odd numbers the second: cg 3 gives 3 %
                    // 2 = 1, so the second.
                    title.ArtistName((int)Number(arg) % 2 == 0 ? "Fernwhistle" : "Placeholder Artist");
                    break;
                case "snap": title.snapOn((int)Number(arg)); break;
                case "record":
                    // "record 3" takes the third child of stopper, which is the Record 3 that
                    // BuildTitle made.
                    RecordSpin record = Scenes.menu.stopper.transform.GetChild((int)Number(arg) - 1).GetComponent<RecordSpin>();
                    // stopper sits under the music panel, which starts off, so every record counts
                    // as hidden until that panel is shown.
                    if (!record.myRecord.gameObject.activeInHierarchy) { Scenes.Output("not possible here: " + line + " (the record is hidden)"); return; }
                    record.killer();
                    break;
                case "achievements":
                    title.showAchievementsUI();
                    Scenes.Output("-- achievements reported: " + GooglePlayManager.Instance.unlocked.Count + ", shown: " + GooglePlayManager.Instance.achievementsShown);
                    break;
                case "leave": title.LeaveTitle(); break;
                case "quit": if (title != null) title.QuitGame(); else Application.Quit(); return;
                // set, toggle and mouse read words by index, so too few words throws
                // IndexOutOfRangeException, reported below. An unknown name in Set or Toggle
                // matches no case and changes nothing.
                case "set": Set(o, w[1], Number(w[2]), ms); break;
                case "toggle": Toggle(o, w[1], w[2] == "on", ms); break;
                case "mouse": Mouse(Number(w[1]), Number(w[2]), w[3]); break;
                case "prefs":
                    // Ordinal sorting keeps the listing in the same order on every run.
                    foreach (KeyValuePair<string, string> p in PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal)) Scenes.Output(p.Key + " = " + p.Value);
                    return;
                default: Scenes.Output("unknown command: " + line); return;
            }
        }
        catch (Exception e) when (e is NullReferenceException || e is ArgumentOutOfRangeException || e is IndexOutOfRangeException || e is FormatException)
        {
            // Only these four exception types count as a command that cannot apply here; any other
            // exception leaves Command.
            Scenes.Output("not possible here: " + line + " (" + e.GetType().Name + ": " + e.Message + ")");
            return;
        }
        // Commands that reach this point get 0.2 s of frames so their effects play out before the
        // next line.
        Wait(0.2f);
    }

    /// <summary>
    /// Follows a slider drag: the value first, then the change and save calls in that order. ms is
    /// null on the title, where auto speed is only saved.
    /// </summary>
    static void Set(Scenes.Options o, string what, float value, MainScript ms)
    {
        switch (what)
        {
            case "music": o.music.mySlider.value = value; o.music.changeVolume(); o.music.saveMusicVolume(); break;
            case "sound": o.sound.mySlider.value = value; o.sound.changeVolume(); o.sound.saveSoundVolume(); break;
            case "master": o.master.mySlider.value = value; o.master.changeVolume(); o.master.saveMasterVolume(); break;
            case "text":
                o.textSpeed.mySlider.value = value;
                o.textSpeed.changeValue();
                o.textSpeed.saveTextSpeed();
                o.setTextSpeed.setTextSpeeder();
                o.setTextSpeed.setTextSpeederExample();
                break;
            case "auto":
                o.autoSpeed.mySlider.value = value;
                o.autoSpeed.changeValue2();
                o.autoSpeed.saveAutoSpeed();
                if (ms != null) ms.setAuto(value);
                break;
        }
    }

    /// <summary>
    /// Sets the toggle and calls its changer with the same value. Wobble also reaches the
    /// background camera when the main scene is up.
    /// </summary>
    static void Toggle(Scenes.Options o, string what, bool on, MainScript ms)
    {
        switch (what)
        {
            case "wobble":
                o.wobble.myToggle.isOn = on;
                o.wobble.camWobbleChanger(on);
                if (ms != null) ms.Cam2Camera.GetComponent<RotateBackgroundCam>().doStuff(on);
                break;
            case "gore": o.gore.myToggle.isOn = on; o.gore.goreChanger(on); break;
            case "voices": o.voicesToggle.myToggle.isOn = on; o.voicesToggle.playVoicesChanger(on); o.voices.turnOffOnVoice(on); break;
            case "shake": o.shake.myToggle.isOn = on; o.shake.camShakeChanger(on); break;
        }
    }

    /// <summary>
    /// Actions other than down and up move the pointer with neither flag set.
    /// </summary>
    void Mouse(float x, float y, string action)
    {
        Vector3 point = new Vector3(x, y, 0f);
        Input.Mouse(point, action == "down", action == "up");
        // The event system's part: a press on the text box button is a click on it.
        if (action == "down" && Physics2D.Raycast(point, Vector2.zero).transform is Transform hit && hit.GetComponent<Clicker>() is Clicker clicker)
            clicker.caller();
    }
}
