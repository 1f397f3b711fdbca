/*
 * In Awake, SFX sources take their volume from the saved SoundVolume preference.
 */
using UnityEngine;
using DG.Tweening;

public class VolumeEqualer : MonoBehaviour {

	public bool isSFX;
	public AudioSource myAudio;
	// Use this for initialization
	void Awake () {
		if(isSFX){
			myAudio.volume = PlayerPrefs.GetFloat("SoundVolume");
		}
	}
}
