/*
 * Shows a slider's value in a label and saves it to PlayerPrefs. isSlider pairs it with TextSpeed,
 * shown to two decimals, and isSlider2 pairs it with AutoSpeed, shown to one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeTextValue : MonoBehaviour
{
    public Text myText;
   public Slider mySlider;
    public bool isSlider;
    public bool isSlider2;
    
    // Start is called before the first frame update
    void Start()
    {
        if (isSlider)
        {
            mySlider.value = PlayerPrefs.GetFloat("TextSpeed");
            myText.text = mySlider.value.ToString("f2");
        }
        if (isSlider2)
        {
            mySlider.value = PlayerPrefs.GetFloat("AutoSpeed");
            myText.text = mySlider.value.ToString("f1");
        }

    }

  /// <summary>
  /// Formats to two decimals, so 1.5 shows as 1.50, while changeValue2 shows it as 1.5.
  /// </summary>
  public  void changeValue()
    {
        myText.text = mySlider.value.ToString("f2");
    }

    public void changeValue2()
    {
        myText.text = mySlider.value.ToString("f1");
    }

    public void saveTextSpeed()
    {
        PlayerPrefs.SetFloat("TextSpeed", mySlider.value);
    }
    public void saveAutoSpeed()
    {
        PlayerPrefs.SetFloat("AutoSpeed", mySlider.value);
    }

}
