/*
 * Keeps audio levels in step with the PlayerPrefs keys MusicVolume, SoundVolume, MasterVolume and
 * PlayVoices, with the boolean flags choosing the role. With isSlider set, Start loads the saved
 * value into the slider. Otherwise Start applies it to the AudioSource or to the global listener.
 * changeVolume applies the slider live, and the save methods store it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSoundVolume : MonoBehaviour
{
    public AudioSource myAudio;
    public float myBaseValue;
  public  Slider mySlider;
    public bool isMusicAudio;
    public bool isSoundEffects;
    public bool isMasterVolume;
    public bool isVoices;
    public bool isSlider;
    // Start is called before the first frame update
    void Start()
    {
        if (isVoices)
        {
            // PlayVoices is inverted: 0 means voices play and 1 means muted, so a missing key,
            // read as 0, leaves voices on.
            if (PlayerPrefs.GetInt("PlayVoices") == 0)
            {
                myAudio.mute = false;
            }
            else
            {
                myAudio.mute = true;
            }
        }

        if (isSlider)
        {
            // A key never saved reads as 0, so the slider starts at zero. If several flags are
            // set, the last matching line wins.
            if (isMusicAudio) mySlider.value = PlayerPrefs.GetFloat("MusicVolume");
            if (isSoundEffects) mySlider.value = PlayerPrefs.GetFloat("SoundVolume");
            if (isMasterVolume)
            {
                mySlider.value = PlayerPrefs.GetFloat("MasterVolume");
                AudioListener.volume = PlayerPrefs.GetFloat("MasterVolume");
            }
        }
        else {
            // myBaseValue is this source's own level; for example, 0.5 with a saved 0.8 plays at
            // 0.4.
            if (isMusicAudio) myAudio.volume = myBaseValue * PlayerPrefs.GetFloat("MusicVolume");
            if (isSoundEffects) myAudio.volume = myBaseValue * PlayerPrefs.GetFloat("SoundVolume");
            if (isMasterVolume) AudioListener.volume = PlayerPrefs.GetFloat("MasterVolume");
        }
        }

    public void changeVolume()
    {
        if (isMasterVolume)
        {
            AudioListener.volume = mySlider.value;

        }
        else
        {
            myAudio.volume = myBaseValue * mySlider.value;
        }
               
    }

    public void saveSoundVolume()
    {
        PlayerPrefs.SetFloat("SoundVolume", mySlider.value);
    }
    public void saveMusicVolume()
    {
        PlayerPrefs.SetFloat("MusicVolume", mySlider.value);
    }
    public void saveMasterVolume()
    {
        PlayerPrefs.SetFloat("MasterVolume", mySlider.value);
    }
    public void turnOffOnVoice(bool yesNo)
    {
        if (yesNo)
        {
            myAudio.mute = false;
            PlayerPrefs.SetInt("PlayVoices", 0);
        }
        else {
            myAudio.mute = true;
            PlayerPrefs.SetInt("PlayVoices", 1);
        }
    }

   

}
