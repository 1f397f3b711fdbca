// Runs the game through the host's own scenes, on route tables and saved settings a test gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public const string Header = "Type,Character,Dialogue,Command,TargetObject,Amount,Timing,Extra,Position,X,Y,Z,Lily,Nym,Vicky";
    public readonly List<string> Lines = new List<string>();
    public readonly Host Host;
    readonly string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    // routes: route name to its rows (without the header); prefs: "Key=Value" settings saved before the start.
    public Play(Dictionary<string, string[]> routes = null, params string[] prefs)
    {
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(dir, "prefs.txt"));
        foreach (KeyValuePair<string, string[]> r in routes ?? new Dictionary<string, string[]>())
            File.WriteAllLines(Path.Combine(dir, r.Key + ".csv"), new[] { Header }.Concat(r.Value));
        foreach (string p in prefs)
        {
            string[] kv = p.Split('=');
            if (kv[1].Contains('.')) PlayerPrefs.SetFloat(kv[0], float.Parse(kv[1], System.Globalization.CultureInfo.InvariantCulture));
            else PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
        }
        Host = new Host(dir, Lines.Add);
        Host.Wait(0.5f);
    }

    public Play Do(params string[] commands)
    {
        foreach (string c in commands) Host.Command(c);
        return this;
    }

    public static MainScript Main { get { return Scenes.main; } }

    // Rows of a route that starts at row 2, as every chosen branch does.
    public static string[] Branch(params string[] rows) { return new[] { "99" + new string(',', 14), "99" + new string(',', 14) }.Concat(rows).ToArray(); }

    public void Dispose()
    {
        Host.Dispose();
        Engine.Reset();
        Directory.Delete(dir, true);
    }
}
