// Stand-in for TextMesh Pro: a text and the font asset it is drawn with.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : Object
    {
        public TMP_FontAsset(string name) { this.name = name; }
    }

    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
        public TMP_FontAsset font;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
