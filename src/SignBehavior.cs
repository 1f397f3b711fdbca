/*
 * A sign swings about its local Z axis with DOTween, picking a new random angle every timer
 * seconds through InvokeRepeating. When meLaster runs on one sign, it broadcasts SignsGoAway under
 * its grandparent, so every sign there, itself included, stops swinging and tweens back to its
 * resting angle. The chosen sign then sends routeToGoTo to the "Cameras Holder" object and
 * destroys its parent after two seconds. Choice signs first dim their text when PlayerPrefs
 * reports every ending key tied to their whichAmI code as 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SignBehavior : MonoBehaviour {

	/// <summary>
	/// Set once per sign in Start, from 0.5 to 1 second. It is both the repeat interval and each
	/// swing's duration, so a swing reaches its target just as the next one is chosen.
	/// </summary>
	float timer;
	public string routeToGoTo;
	/// <summary>
	/// Only the sign that received meLaster has this set before the broadcast. That makes it take
	/// the route-sending branch of SignsGoAway.
	/// </summary>
	public bool meLast;
	/// <summary>
	/// Once true, SignMovement stops starting new swings, although InvokeRepeating keeps calling
	/// it. Any swing already tweening still runs out.
	/// </summary>
	public bool stopGoing;
	public float myStartRotation;
	public float swayRange;
	public bool menu;
	public bool titleScreen;
	public bool isAChoice;
	/// <summary>
	/// A code that EndingsCheck matches against fixed sets of "EndingN" keys. Codes it does not
	/// list leave the text unchanged.
	/// </summary>
	public int whichAmI;
	public Text myText;
	
	void Awake(){
		// A non-zero sway range also starts the sign tipped back 60 degrees on X; the first swing
		// rotates it back to 0.
		if(swayRange != 0)
		{
			gameObject.transform.localEulerAngles = new Vector3(-60,0,0);
		}
		if(isAChoice)
		{
			// Runs in Awake, so the dimming and a possible destroy happen before Start schedules
			// any motion.
			EndingsCheck();
		}
	}

	void Start(){
		// Captured in Start, before the menu-mode tween below starts, so this is the resting angle
		// the sign returns to.
		myStartRotation = gameObject.transform.localEulerAngles.z;

		timer = Random.Range (0.5f, 1);
		if (menu == false) {
			if (titleScreen == true) {
				// Title-screen signs all start swinging at a fixed 0.2 seconds. Other signs get a
				// random 0.25 to 0.75 second delay so they are out of step.
				InvokeRepeating ("SignMovement", 0.2f, timer);
			} else {
				InvokeRepeating ("SignMovement", Random.Range (0.25f, 0.75f), timer);
			}
		} else
		{
			// In menu mode a 0.3-second settle tween runs first, and the first swing is delayed
			// 0.3 seconds so it starts as the settle tween ends.
			gameObject.transform.DOLocalRotate(new Vector3(0, 0, Random.Range(-1.0f, 1.0f)), 0.3f).SetEase(Ease.OutSine);
			InvokeRepeating ("SignMovement", 0.3f, timer);
		}
	}
	
	void SignMovement(){
		if (stopGoing == false) {
			// A zero range falls back to plus or minus 1 degree; otherwise the swing spans
			// -swayRange to +swayRange.
			if (swayRange == 0) {
				gameObject.transform.DOLocalRotate(new Vector3(0, 0, Random.Range(-1.0f, 1.0f)), timer).SetEase(Ease.InOutSine);

			} else
			{
				gameObject.transform.DOLocalRotate(new Vector3(0, 0, Random.Range(swayRange * -1.0f, swayRange)), timer).SetEase(Ease.InOutSine);
			}
		}
	}
	
	public void meLaster(){
		meLast = true;
		// BroadcastMessage reaches the grandparent and all of its descendants. Because meLast is
		// already set, this sign's own SignsGoAway takes the else branch.
		transform.parent.transform.parent.gameObject.BroadcastMessage("SignsGoAway");
	}

	void SignsGoAway(){
		stopGoing = true;
		if (meLast == false) {
			// Each other sign returns after a random 0 to 0.15 second delay, so they do not all
			// move at once.
			Invoke("SignsGoAwayPart2", Random.Range(0f, 0.15f));
		} else
		{
			// The return starts at 1 second and lasts timer, which is at most 1 second. It
			// therefore ends by the time the parent is destroyed at 2 seconds.
			Invoke("SignsGoAwayPart2", 1);
			Invoke("SignsGoAwayPart3", 2);
			// GameObject.Find only finds active objects and returns null when there is no match,
			// so an active object with this name must exist.
			GameObject camerasHolder = GameObject.Find("Cameras Holder");
			camerasHolder.SendMessage("WaitEndWithNewRoute", routeToGoTo);
		}

	}

	void SignsGoAwayPart2(){
		// The target is the Z angle captured in Start, so the swing ends where the sign first
		// rested.
		gameObject.transform.DOLocalRotate(new Vector3(0, 0, myStartRotation), timer).SetEase(Ease.InOutSine);
	}

	void SignsGoAwayPart3(){
		Destroy(transform.parent.gameObject);
	}

	void EndingsCheck(){
		if(whichAmI == 1)
		{
			if(PlayerPrefs.GetInt("Ending1") == 1 && PlayerPrefs.GetInt("Ending2") == 1 && PlayerPrefs.GetInt("Ending3") == 1
			   && PlayerPrefs.GetInt("Ending4") == 1)
			{
				// Dimmed text is black at 0.4 alpha, replacing the text's existing color.
				// PlayerPrefs.GetInt returns 0 for keys never written, so an ending never recorded
				// keeps the text undimmed.
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 11)
		{
			if( PlayerPrefs.GetInt("Ending3") == 1
			   && PlayerPrefs.GetInt("Ending4") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 111)
		{
			if( PlayerPrefs.GetInt("Ending3") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 112)
		{
			if( PlayerPrefs.GetInt("Ending4") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 12)
		{
			if(PlayerPrefs.GetInt("Ending1") == 1 && PlayerPrefs.GetInt("Ending2") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 121)
		{
			if( PlayerPrefs.GetInt("Ending1") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 122)
		{
			if( PlayerPrefs.GetInt("Ending2") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 2)
		{
			if(PlayerPrefs.GetInt("Ending5") == 1 && PlayerPrefs.GetInt("Ending6") == 1 && PlayerPrefs.GetInt("Ending7") == 1
			   && PlayerPrefs.GetInt("Ending8") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 21)
		{
			if( PlayerPrefs.GetInt("Ending7") == 1
			   && PlayerPrefs.GetInt("Ending8") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 211)
		{
			if( PlayerPrefs.GetInt("Ending7") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 212)
		{
			if( PlayerPrefs.GetInt("Ending8") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 22)
		{
			if(PlayerPrefs.GetInt("Ending5") == 1 && PlayerPrefs.GetInt("Ending6") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 221)
		{
			if( PlayerPrefs.GetInt("Ending5") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 222)
		{
			if( PlayerPrefs.GetInt("Ending6") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 3)
		{
			if(PlayerPrefs.GetInt("Ending9") == 1 && PlayerPrefs.GetInt("Ending10") == 1 && PlayerPrefs.GetInt("Ending11") == 1
			   && PlayerPrefs.GetInt("Ending12") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 31)
		{
			if( PlayerPrefs.GetInt("Ending9") == 1
			   && PlayerPrefs.GetInt("Ending10") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 311)
		{
			if( PlayerPrefs.GetInt("Ending9") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 312)
		{
			if( PlayerPrefs.GetInt("Ending10") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 32)
		{
			if(PlayerPrefs.GetInt("Ending11") == 1 && PlayerPrefs.GetInt("Ending12") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 321)
		{
			if( PlayerPrefs.GetInt("Ending11") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 322)
		{
			if( PlayerPrefs.GetInt("Ending12") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 4)
		{
			// Once TrueEndingUnlocked is 1, this code also needs Ending17 before it dims. For
			// example, with Ending13 to Ending16 set but Ending17 at 0, the text stays undimmed.
			if(PlayerPrefs.GetInt("TrueEndingUnlocked") == 1)
			{
				if(PlayerPrefs.GetInt("Ending13") == 1 && PlayerPrefs.GetInt("Ending14") == 1 && PlayerPrefs.GetInt("Ending15") == 1
				   && PlayerPrefs.GetInt("Ending16") == 1 && PlayerPrefs.GetInt("Ending17") == 1)
				{
					myText.color = new Color(0,0,0,0.4f);
				}
			}else if (PlayerPrefs.GetInt("Ending13") == 1 && PlayerPrefs.GetInt("Ending14") == 1 && PlayerPrefs.GetInt("Ending15") == 1
			          && PlayerPrefs.GetInt("Ending16") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 41)
		{
			if( PlayerPrefs.GetInt("Ending15") == 1
			   && PlayerPrefs.GetInt("Ending16") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 411)
		{
			if( PlayerPrefs.GetInt("Ending15") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 412)
		{
			if( PlayerPrefs.GetInt("Ending16") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 42)
		{
			if(PlayerPrefs.GetInt("TrueEndingUnlocked") == 1)
			{
				// Code 42 follows the same rule as code 4: after the unlock, Ending17 joins
				// Ending13 and Ending14 as required.
				if(PlayerPrefs.GetInt("Ending13") == 1 && PlayerPrefs.GetInt("Ending14") == 1 && PlayerPrefs.GetInt("Ending17") == 1)
				{
					myText.color = new Color(0,0,0,0.4f);
				}
			}else if (PlayerPrefs.GetInt("Ending13") == 1 && PlayerPrefs.GetInt("Ending14") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 421)
		{
			if( PlayerPrefs.GetInt("Ending13") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 422)
		{
			if( PlayerPrefs.GetInt("Ending14") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}
		
		if(whichAmI == 555)
		{
			if(PlayerPrefs.GetInt("TrueEndingUnlocked") == 0)
			{
				// Destroy takes effect at the end of the frame, so the Ending17 check below still
				// runs on this sign.
				Destroy(gameObject);
			}
			if(PlayerPrefs.GetInt("Ending17") == 1)
			{
				myText.color = new Color(0,0,0,0.4f);
			}
		}


	}
}
