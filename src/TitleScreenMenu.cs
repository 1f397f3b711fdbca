/*
 * MenuStuff slides the panel to anchored y -649 behind a fader at 0.4 alpha and shows the subpanel
 * named by menuName. If the panel is already open under another name, it flips myTransform2
 * edge-on, swaps the subpanel, and flips it back. MenuOff slides the panel out to -1254.1. The
 * stuffBeingDone flag makes MenuStuff ignore calls until StuffDone clears it when the tweens end.
 * Opening "Music" fades BGM to 0, and any other menu restores MusicVolume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class TitleScreenMenu : MonoBehaviour {

	public bool menuOn;
	public RectTransform myTransform;
	public Transform myTransform2;
	public bool stuffBeingDone;
	public Text startText;
	public Button startButton;
	public Transform startTransform;
	public Image fader;
	public string myName;
	public RectTransform[] myStuff;

	public GameObject options;
	public GameObject endings;
	public GameObject gallery;
	public GameObject credits;
	public GameObject music;
	public GameObject artContest;
	public AudioSource BGM;

	public GameObject stopper;

	void Start () {
		// Runs only while firstStuffDone is 0 or missing, so the screen size from the first launch
		// is the one stored.
		if(PlayerPrefs.GetInt("firstStuffDone") == 0)
		{
			PlayerPrefs.SetInt("wantedResolutionX", Screen.width);
			PlayerPrefs.SetInt("wantedResolutionY", Screen.height);
			PlayerPrefs.SetInt("firstStuffDone", 1);
		}
	}

	public void MenuStuff(string menuName){
		if (stuffBeingDone == false) {
			if (menuOn == false) {

				fader.gameObject.SetActive(true);
				fader.DOFade(0.4f, 0.3f);
				stuffBeingDone = true;
				myTransform.DOAnchorPosY (-649, 0.3f).SetEase (Ease.OutSine);
				menuOn = true;
				myName = menuName;
				if(menuName == "Music")
				{
					BGM.DOFade (0, 0.29f);
				}else{
					BGM.DOFade (PlayerPrefs.GetFloat("MusicVolume"), 0.29f);
				}

				menuTurnOn();
				foreach(RectTransform child in myStuff)
				{
					child.transform.localPosition = new Vector3(child.transform.localPosition.x, child.transform.localPosition.y, 0);
				}
				// Clears the lock after 0.3 seconds, matching the slide and fade durations.
				Invoke ("StuffDone", 0.3f);
			}else if(myName != menuName)
			{
				if(menuName == "Music")
				{
					BGM.DOFade (0, 0.29f);
				}else{
					BGM.DOFade (PlayerPrefs.GetFloat("MusicVolume"), 0.29f);
				}

				myName = menuName;
				stuffBeingDone = true;
				myTransform2.DOLocalRotate (new Vector3 (0, -85, 0), 0.2f).SetEase (Ease.InSine);
				// Timeline: the panel turns to -85 degrees over 0.2 seconds, RotatePart2 swaps the
				// content while it is edge-on, turns it back over 0.2 seconds, and the lock clears
				// at 0.4 seconds.
				Invoke ("RotatePart2", 0.2f);

			}
		}
	}

	public void MenuOff(){
		fader.DOFade(0, 0.3f);
		stuffBeingDone = true;
		myTransform.DOAnchorPosY (-1254.1f, 0.3f).SetEase (Ease.OutSine);
		menuOn = false;
		BGM.DOFade(PlayerPrefs.GetFloat("MusicVolume"), 0.29f);
		Invoke ("StuffDone", 0.3f);
	}

	void RotatePart2(){
		menuTurnOn ();
		myTransform2.DOLocalRotate (new Vector3 (0, 0, 0), 0.2f).SetEase (Ease.OutSine);
		Invoke ("StuffDone", 0.2f);
	}

	void menuTurnOn(){

		// All six subpanels are hidden first, so at most one ends up shown. A name that matches
		// none of them leaves all six hidden.
		endings.SetActive (false);
		gallery.SetActive (false);
		credits.SetActive (false);
		options.SetActive (false);
		music.SetActive (false);
		artContest.SetActive (false);
		
		if (myName == "Endings") {
			endings.SetActive (true);
		} else if (myName == "Gallery") {
			gallery.SetActive (true);
		} else if (myName == "Options") {
			options.SetActive (true);
		} else if (myName == "Credits") {
			credits.SetActive (true);
		} else if (myName == "Art Contest") {
			artContest.SetActive (true);
		} else if (myName == "Music") {
			music.SetActive (true);
			// Opening Music also broadcasts "justkiller" to stopper and its descendants.
			stopper.BroadcastMessage ("justkiller");
		}
	}

	void StuffDone(){
		stuffBeingDone = false;
	}
}
