/*
 * Plays one of two clips through the shared AudioSource read from MainScript.SoundEffects2 at
 * Start. PlayOneShot lets repeated clicks overlap.
 */
using UnityEngine;

public class ChoicesSounds : MonoBehaviour
{
    public AudioClip sound1;
    public AudioClip sound2;
    public AudioSource soundEffects;
    // Start is called before the first frame update
    void Start()
    {
        soundEffects = MainScript.SoundEffects2;
    }


    public void playSound1()
    {
        soundEffects.PlayOneShot(sound1);
    }
    public void playSound2()
    {
        soundEffects.PlayOneShot(sound2);
    }
}
