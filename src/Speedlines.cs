/*
 * Each time it is enabled, the image snaps to opaque and fades out over one second, then the
 * object deactivates itself.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Speedlines : MonoBehaviour {


	public Image myimage;
	public AudioSource myAudio;

	void OnEnable(){

		myAudio.volume = PlayerPrefs.GetFloat("SoundVolume");
		myimage.DOFade(1, 0);
		myimage.DOFade(0, 1);
		Invoke ("turnOFF", 1);
	}
	
	void turnOFF(){
		gameObject.SetActive(false);
	}
}
