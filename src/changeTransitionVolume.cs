using UnityEngine;
using UnityEngine.UI;

public class changeTransitionVolume : MonoBehaviour
{
    public AudioSource myAudio;
    // Start is called before the first frame update
    void Awake()
    {
        // Awake so the volume is set before any Start can play the transition sound.
        myAudio.volume = PlayerPrefs.GetFloat("SoundVolume");
    }


}
