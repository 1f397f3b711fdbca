/*
 * Plays clip x from mySounds once on myAudio; x must be a valid index.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {

	public AudioSource myAudio;
	public AudioClip[] mySounds;

	public void playSound(int x){
		myAudio.PlayOneShot (mySounds [x]);
	}


}
