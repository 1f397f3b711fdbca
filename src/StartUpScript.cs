/*
 * Links option toggles to PlayerPrefs flags with an inverted encoding: a stored 0 shows the toggle
 * on and a stored 1 shows it off. Because a missing key reads as 0, toggles start on. Start sets
 * the toggle chosen by whichOne (1 CamWobble, 2 GoreToggle, 3 PlayVoices, 4 CamShake), and other
 * values leave it unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartUpScript : MonoBehaviour {

	public int whichOne;
	public Toggle myToggle;

	void Start () {


		if(whichOne == 1)
		{
			if(PlayerPrefs.GetInt("CamWobble") == 0)
			{
				myToggle.isOn = true;
			}else{
				myToggle.isOn = false;
			}
		}else if(whichOne == 2)
		{
			if(PlayerPrefs.GetInt("GoreToggle") == 0)
			{
				myToggle.isOn = true;
			}else{
				myToggle.isOn = false;
			}
		}else if(whichOne == 3)
		{
			if(PlayerPrefs.GetInt("PlayVoices") == 0)
			{
				myToggle.isOn = true;
			}else{
				myToggle.isOn = false;
			}
		}else if(whichOne == 4)
		{
			if(PlayerPrefs.GetInt("CamShake") == 0)
			{
				myToggle.isOn = true;
			}else{
				myToggle.isOn = false;
			}
		}
	}

	/// <summary>
	/// Each changer writes the inverse of the toggle value, so true stores 0 and false stores 1.
	/// This matches how Start reads the key.
	/// </summary>
	public void camWobbleChanger(bool myBool){
		if(myBool == false)
		{
			PlayerPrefs.SetInt("CamWobble", 1);
		}else{
			PlayerPrefs.SetInt("CamWobble", 0);
		}
	}

	public void camShakeChanger(bool myBool){
		if(myBool == false)
		{
			PlayerPrefs.SetInt("CamShake", 1);
		}else{
			PlayerPrefs.SetInt("CamShake", 0);
		}
	}

	public void playVoicesChanger(bool myBool){
		if(myBool == false)
		{
			PlayerPrefs.SetInt("PlayVoices", 1);
		}else{
			PlayerPrefs.SetInt("PlayVoices", 0);
		}
	}

	public void goreChanger(bool myBool){
		if(myBool == false)
		{
			PlayerPrefs.SetInt("GoreToggle", 1);
		}else{
			PlayerPrefs.SetInt("GoreToggle", 0);
		}
	}



}
