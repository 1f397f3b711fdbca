using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChangeDescText : MonoBehaviour
{
    public Text myText;
    public TextMeshProUGUI myText2;
    public bool STMMode;
    // Start is called before the first frame update
    void Start()
    {
        
    }



    /// <summary>
    /// STMMode picks the TextMesh Pro field; the other field may stay unassigned.
    /// </summary>
    public void changeText(string texter)
    {
        if(STMMode) myText2.text = texter;
        else myText.text = texter;
    }
  
}
