/*
 * Records endings the player reaches, plays the reveal for each one and decides what comes next.
 * On Start it moves the ending icons into the title-screen or results-screen layout, based on
 * which bonus endings are saved as unlocked. On Awake it can show a rewarded video ad while game
 * time is paused. Unlock saves the ending in PlayerPrefs and either animates or punches its icon
 * through part2 and stary. It then plays the true or secret unlock sequence or goes straight to
 * Transitioner, which messages the camera holder. myInt2 and myTransform carry the current
 * ending's index and icon between these delayed calls.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class EndingStuff : MonoBehaviour {

    public GameObject mainCam;

    public Image[] endImages;

    public GameObject stars;

    /// <summary>
    /// Icon transform that stary punches and spawns stars at; Unlock or part2 sets it before each
    /// stary call.
    /// </summary>
    public Transform myTransform;

    public GameObject newEnding;

    public GameObject unlockEnding;

    /// <summary>
    /// Saved flag of the ending passed to Unlock: 0 when that ending has not been reached before.
    /// </summary>
    public int intCheck;

    /// <summary>
    /// Copy of Unlock's argument, so part2, which runs later through Invoke, can find the same
    /// icon.
    /// </summary>
    public int myInt2;

    public RectTransform Love1;
    public RectTransform Love2;
    public RectTransform Love3;
    public RectTransform trueEnd;
    public RectTransform secretEnd;

    public Animator myAnimation;

    /// <summary>
    /// Selects the title-screen layout in Start instead of the results layout.
    /// </summary>
    public bool isTitle;
    public RectTransform LoveHolder;

    /// <summary>
    /// Only when true can Awake show the ad.
    /// </summary>
    public bool endThingy;

    void Start() {
        mainCam = GameObject.Find("Cameras Holder");

        // The secret check comes first, so when both bonus endings are saved the secret layout
        // wins; with neither saved, the icons keep their scene positions.
        if (isTitle) {
            if (PlayerPrefs.GetInt("SecretEndingUnlocked") == 1) {
                LoveHolder.anchoredPosition = new Vector2 (75f, 43f);
                trueEnd.anchoredPosition = new Vector2 (-42.36f, -115f);
                secretEnd.anchoredPosition = new Vector2 (95f, -112f);
            }

            else if (PlayerPrefs.GetInt("TrueEndingUnlocked") == 1) {
                LoveHolder.anchoredPosition = new Vector2(120f, 43f);
                trueEnd.anchoredPosition = new Vector2(39f, -115f);
            }
        }

        else {
            if (PlayerPrefs.GetInt("SecretEndingUnlocked") == 1) {
                Love1.anchoredPosition = new Vector2(-225f, -91f);
                Love2.anchoredPosition = new Vector2(-131f, -92.2f);
                Love3.anchoredPosition = new Vector2(-37.3f, -91.79998f);
                trueEnd.anchoredPosition = new Vector2(76f, -86f);
                secretEnd.anchoredPosition = new Vector2(208f, -86f);
            }
                
            else if (PlayerPrefs.GetInt("TrueEndingUnlocked") == 1) {
                Love1.anchoredPosition = new Vector2(-162.9999f, -90.8f);
                Love2.anchoredPosition = new Vector2(-69f, -92f);
                Love3.anchoredPosition = new Vector2(24f, -91.59998f);
                trueEnd.anchoredPosition = new Vector2(165f, -86.39996f);
            }
        }
    }


    /// <summary>
    /// Unity calls Awake before Start. The ad is shown only when endThingy is set and the saved
    /// Unlock value is 0.
    /// </summary>
    void Awake () {
		if(endThingy)
		if (PlayerPrefs.GetInt ("Unlock") == 0) {

			ShowRewardedVideo ();
		}


	}



	/// <summary>
	/// Show rewarded video ad.
	/// </summary>
	void ShowRewardedVideo () {

		// Pauses time-scaled updates while the ad plays; HandleShowResult sets the scale back to 1
		// whatever the result.
		Time.timeScale = 0;
		// Unity Ads reports the outcome of the ad through this callback.
		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show("rewardedVideo", options);

	}

	/// <summary>
	/// Triggered when the ad has completed. Verify that the ad was watched to completion before rewarding.
	/// </summary>
	void HandleShowResult (ShowResult result) {
		// Time resumes before the result is checked, so a skipped or failed ad does not leave the
		// game frozen.
		Time.timeScale = 1;
		if (result == ShowResult.Finished) {

			Debug.Log ("Video completed - Offer a reward to the player");

		} else if (result == ShowResult.Skipped) {

			Debug.LogWarning ("Video was skipped - Do NOT reward the player");

		} else if (result == ShowResult.Failed) {

			Debug.LogError ("Video failed to show");

		}
	}






    
    /// <summary>
    /// Handles reaching ending myInt. A first-time ending is saved as 1 and gets the full icon
    /// reveal; a repeat ending only punches the icon after 0.5 s. The checks for the bonus unlocks
    /// follow.
    /// </summary>
    void Unlock (int myInt) {
		myInt2 = myInt;
        intCheck = PlayerPrefs.GetInt("Ending" + myInt);
        if (intCheck == 0) {
            PlayerPrefs.SetInt("Ending" + myInt, 1);
            newEnding.SetActive(true);
            // The index comes straight from myInt, so endImages must have an entry at that
            // position.
            Image myImage = endImages[myInt];
            myImage.gameObject.SetActive(true);
            Color myColor = myImage.color;
            // The icon starts transparent and three times its size, so the tweens below fade,
            // shrink and spin it into place over one second.
            myColor.a = 0;
            myImage.color = myColor;
            myTransform = myImage.gameObject.transform;
            myTransform.localScale = new Vector3(3,3,3);
            myTransform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.InSine);
            // 360 * 3 gives 1080 degrees; FastBeyond360 makes the icon turn three full times
            // instead of taking the shortest path to an equal angle.
            myTransform.DOLocalRotate(new Vector3(0f, 0f, 360 * 3), 1, RotateMode.FastBeyond360).SetEase(Ease.OutSine);
            myImage.DOFade(1, 1).SetEase(Ease.InSine);
            // stary runs as the one-second tweens end and uses the myTransform set above.
            Invoke("stary", 1f);

        }
        else {
            Invoke("part2", 0.5f);
        }

        // Runs after the SetInt above, so the ending just reached counts. All seventeen flags set
        // leads to the secret unlock; otherwise Ending8, Ending12 and Ending16 together lead to
        // the true unlock. For example, reaching 16 for the first time with 8 and 12 already saved
        // queues UnlockTrue after 3 s.
        if (PlayerPrefs.GetInt("Ending1") == 1 &&
            PlayerPrefs.GetInt("Ending2") == 1 &&
            PlayerPrefs.GetInt("Ending3") == 1 && 
            PlayerPrefs.GetInt("Ending4") == 1 && 
            PlayerPrefs.GetInt("Ending5") == 1 && 
            PlayerPrefs.GetInt("Ending6") == 1 && 
            PlayerPrefs.GetInt("Ending7") == 1 && 
            PlayerPrefs.GetInt("Ending8") == 1 && 
            PlayerPrefs.GetInt("Ending9") == 1 && 
            PlayerPrefs.GetInt("Ending10") == 1 &&
            PlayerPrefs.GetInt("Ending11") == 1 &&
            PlayerPrefs.GetInt("Ending12") == 1 &&
            PlayerPrefs.GetInt("Ending13") == 1 &&
            PlayerPrefs.GetInt("Ending14") == 1 &&
            PlayerPrefs.GetInt("Ending15") == 1 &&
            PlayerPrefs.GetInt("Ending16") == 1 &&
            PlayerPrefs.GetInt("Ending17") == 1
            ) {

            // If the bonus ending is already saved, the transition follows after 4 s; the unlock
            // path instead transitions 5 s after UnlockSecret runs, 8 s after this call.
            if (PlayerPrefs.GetInt("SecretEndingUnlocked") == 0) {
                Invoke("UnlockSecret", 3f);
             }
             else {
                Invoke("Transitioner", 4f);
             }
        }

        else if (PlayerPrefs.GetInt("Ending8") == 1 &&
                 PlayerPrefs.GetInt("Ending12") == 1 &&
                 PlayerPrefs.GetInt("Ending16") == 1
                 )
        {

            if (PlayerPrefs.GetInt("TrueEndingUnlocked") == 0)
            {
                Invoke("UnlockTrue", 3f);
            }
            else
            {
                Invoke("Transitioner", 4f);
            }



        }


        else {
             Invoke("Transitioner", 4f);
        }



		//ACHIEVEMNETS
		if (myInt == 1) {
			// Values 1 through 18 each unlock one Google Play achievement; any other value unlocks
			// none.
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_1");
		} else if (myInt == 2) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_2");
		} else if (myInt == 3) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_3");
		} else if (myInt == 4) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_4");
		} else if (myInt == 5) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_5");
		} else if (myInt == 6) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_6");
		} else if (myInt == 7) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_7");
		} else if (myInt == 8) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_8");
		} else if (myInt == 9) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_9");
		} else if (myInt == 10) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_10");
		} else if (myInt == 11) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_11");
		} else if (myInt == 12) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_12");
		} else if (myInt == 13) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_13");
		} else if (myInt == 14) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_14");
		} else if (myInt == 15) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_15");
		} else if (myInt == 16) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_16");
		} else if (myInt == 17) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_17");
		} else if (myInt == 18) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID_18");
		}
	}

    /// <summary>
    /// Path for a repeat ending: looks up the icon through myInt2 and runs the same star effect
    /// without the reveal.
    /// </summary>
    void part2() {

		Image myImage = endImages[myInt2];
        myTransform = myImage.gameObject.transform;
        stary();
    }

    void stary() {
        // Squashes the icon horizontally and stretches it vertically in a short wobble, then
        // spawns the stars prefab at the icon, 0.1 further along z.
        myTransform.DOPunchScale(new Vector3(-0.185f, 0.1365f, 0), 0.5f, 10, 0.75f);
        Instantiate(stars, new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z + 0.1f), Quaternion.identity);

    }

    void Transitioner () {
        // SendMessage calls a method named Transition on the components of the object found in
        // Start, so that object must exist.
        mainCam.SendMessage("Transition");
    }

    /// <summary>
    /// Enables the animator before playing so the unlock clip runs, and saves the flag so later
    /// calls to Unlock transition directly. The sound plays at 1 s and the transition comes at 5 s.
    /// </summary>
    void UnlockTrue() {
        myAnimation.enabled = true;
        myAnimation.Play("Unlock True Ending", 0);
        PlayerPrefs.SetInt("TrueEndingUnlocked", 1);

        Invoke("playUnlockSound", 1f);
        Invoke("Transitioner", 5f);
    }

    /// <summary>
    /// Same sequence as UnlockTrue, with the secret clip and flag.
    /// </summary>
    void UnlockSecret() {
        myAnimation.enabled = true;
        myAnimation.Play("Unlock Secret Ending", 0);
        PlayerPrefs.SetInt("SecretEndingUnlocked", 1);

        Invoke("playUnlockSound", 1f);
        Invoke("Transitioner", 5f);
    }

    void playUnlockSound() {
        // The sound comes only from activating unlockEnding; nothing here deactivates it again.
        unlockEnding.SetActive(true);
    }
}
