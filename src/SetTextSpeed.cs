/*
 * Converts the saved text speed, or the slider value, into a per-character read delay for
 * SuperTextMesh texts. myText2 is static, so it is shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTextSpeed : MonoBehaviour {

    public SuperTextMesh myText1;
    public static SuperTextMesh myText2;
    public SuperTextMesh myText3;
    public Slider mySlider;

    void Start ()
    {
        // A stored 0 counts as unset and is replaced by 0.5, so a speed of exactly 0 is never
        // kept.
        if(PlayerPrefs.GetFloat("TextSpeed") == 0)
        {
            PlayerPrefs.SetFloat("TextSpeed", 0.5f);
        }

        // Example: a speed of 0.5 gives 0.5, which is not above 0.51, so 0.5/50 = 0.01s. A speed
        // of 0.2 gives 0.8, which doubles to 1.6, so 1.6/50 = 0.032s. The slow half of the range
        // is stretched this way.
        var speed1 = 1 - PlayerPrefs.GetFloat("TextSpeed");

        if(speed1 > 0.51f)
        {
            speed1 *= 2;
        }

        speed1 /= 50f;

        if(myText1 != null)
        {
            myText1.readDelay = speed1;
        }

        if(myText2 != null)
        {
            myText2.readDelay = speed1;
        }
    }

    public void setTextSpeeder()
    {
        // This uses the same mapping as Start but reads the slider, and it does not save the
        // result.
        float speed1 = 1 - mySlider.value;

        if(speed1 > 0.51f)
        {
            speed1 *= 2;
        }

        speed1 /= 50f;

        if(myText1 != null)
        {
            myText1.readDelay = speed1;
        }

        if(myText2 != null)
        {
            myText2.readDelay = speed1;
        }
    }

    public void setTextSpeederExample()
    {
        float speed1 = 1 - mySlider.value;

        if (speed1 > 0.51f)
        {
            speed1 *= 2;
        }

        speed1 /= 50f;

        myText3.readDelay = speed1;
        // Assigning the text again replays the sample at the new delay.
        myText3.Text = "This is some example text!";
    }
}
