// Stand-in for Super Text Mesh: setting Text starts "reading", one character per readDelay of
// scaled time (rich-text tags such as <v=Lily>, <j>, <br> not counted); SkipToEnd finishes at
// once; finishing sets reading false and raises onCompleteEvent.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class SuperTextMesh : MonoBehaviour
{
    string text = "";
    float shown;

    public float readDelay = 0.05f;
    public bool reading { get; private set; }
    public int visibleCharacters { get; private set; }
    public event Action onCompleteEvent;

    public string Text
    {
        get { return text; }
        set
        {
            text = value ?? "";
            shown = 0f;
            visibleCharacters = 0;
            reading = true;
        }
    }

    // The text as drawn: tags left out, a line break for <br>.
    public static string Plain(string s) { return Regex.Replace(s.Replace("<br>", " "), "<[^>]*>", ""); }

    public void SkipToEnd()
    {
        if (!reading) return;
        visibleCharacters = Plain(text).Length;
        reading = false;
        onCompleteEvent?.Invoke();
    }

    void Update()
    {
        if (!reading) return;
        int total = Plain(text).Length;
        shown += readDelay > 0f ? Time.deltaTime / readDelay : total;
        visibleCharacters = Math.Min(total, (int)shown);
        if (visibleCharacters >= total) SkipToEnd();
    }
}
