/*
 * Passes this confirmation UI's cancel and go actions on by message to the "Cameras Holder"
 * object, after setting its own audio volume from the saved sound volume.
 */
using UnityEngine;

public class MenuReturn : MonoBehaviour
{
    public GameObject mainCamerar;
    public AudioSource myAudio;

    void Start()
    {
        mainCamerar = GameObject.Find("Cameras Holder");
        myAudio.volume = 0.679f * PlayerPrefs.GetFloat("SoundVolume");
    }

    public void cancel()
    {
        mainCamerar.SendMessage("cancelMenuReturn");
    }

    public void go()
    {
        mainCamerar.SendMessage("goMenuReturn");
    }
}
