/*
 * Drives the title screen. On first launch Awake writes default speed and volume preferences, and
 * Start caps the frame rate and dismisses any leftover transition camera. StartGame and loadEnding
 * block clicks, spawn the transition object and start loading the main scene 1.5 s later. The CG
 * and snapshot viewers fade a black cover in, swap panel and sprite at 0.1 s, then fade it out,
 * with Extra carrying the index from each show call to its delayed second half. LeaveTitle
 * staggers tweens that slide each backdrop layer away.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using DG.Tweening;

public class TitleScript : MonoBehaviour {

	public GameObject transitionObject;
	public float timing;

	public Transform crayonThingy;
	public Transform skyHolder;
	public Transform grassHolder;
	public Transform waterHolder;
	public Transform hillHolder;
	public Transform starsHolder;
	public Transform chibiHolder;
	public Transform particleHolder;
	public Transform cloudsHolder;
	public Transform cityHolder;
	public Transform title;

	public ParticleSystem rain1;
	public ParticleSystem rain2;
	public ParticleSystem rain3;
	public Transform charas;

	/// <summary>
	/// Only Update reads this, logging its progress each frame while it is set.
	/// </summary>
	public AsyncOperation AO = null;

	public GameObject clickBlock;

	public Sprite[] CGImages;
	public Image cgImage;
	public int Extra;

	public SpriteRenderer cgBlackout;
	public GameObject cgBlackoutDaddy;
	public GameObject cgStuff, snapStuff;

	public SuperTextMesh artist;
	public SuperTextMesh artist2;

	public Sprite[] snapImages;
	public Image snapImage;

	public string MyProductSKU = "full_unlock_lno";



	#region bg lines

	/// <summary>
	/// One exact artist name is written to the second text field; every other name goes to the
	/// first.
	/// </summary>
	public void ArtistName(string artName){
		if(artName == "Fernwhistle"){
			artist2.Text = artName;
		}
		else{
			artist.Text = artName;
		}
	}

	public void CGShow(int myInt){
		Extra = myInt;
		cgBlackoutDaddy.SetActive(true);
		cgBlackout.DOFade(1, 0.09f);
		// The 0.1 s delay falls just after the 0.09 s fade ends, so the panel and sprite change
		// only once the black cover is fully opaque.
		Invoke("CGShow2", 0.1f);
	}

	void CGShow2(){
		cgStuff.SetActive(true);
		// The null check uses the requested index. With GoreToggle at 1, indices 1, 10, 11, 12 and
		// 14 are then remapped to 23, 19, 20, 21 and 22, so CGImages needs at least 24 entries.
		// For example, CGShow(11) displays CGImages[20].
		if(CGImages[Extra] != null){
			if(PlayerPrefs.GetInt("GoreToggle") == 1){
				if(Extra == 10){
					Extra = 19;
				}
				if(Extra == 11){
					Extra = 20;
				}
				if(Extra == 12){
					Extra = 21;
				}
				if(Extra == 14){
					Extra = 22;
				}
				if(Extra == 1){
					Extra = 23;
				}
			}
			cgImage.sprite = CGImages[Extra];
		}
		cgBlackout.DOFade(0, 0.09f);
	}

	public void CGOff(){
		cgBlackout.DOFade(1, 0.09f);
		Invoke("CGOff2", 0.1f);
	}

	void CGOff2(){
		// Both panels are hidden, so one close call serves the CG viewer and the snapshot viewer.
		cgStuff.SetActive(false);
		snapStuff.SetActive(false);
		cgBlackout.DOFade(0, 0.09f);
	}

	public void snapOn(int snapNum){
		Extra = snapNum;
		cgBlackoutDaddy.SetActive(true);
		cgBlackout.DOFade(1, 0.09f);
		Invoke("snapOn2", 0.1f);
	}

	void snapOn2(){
		snapStuff.SetActive(true);
		// Uses the same remapping scheme as CGShow2: with GoreToggle at 1, snapshot 17 shows
		// snapImages[32], so the array needs at least 33 entries.
		if(snapImages[Extra] != null){
			if(PlayerPrefs.GetInt("GoreToggle") == 1){
				if(Extra == 17){
					Extra = 32;
				}
			}
			snapImage.sprite = snapImages[Extra];
		}
		cgBlackout.DOFade(0, 0.09f);
	}

	#endregion
	void Awake(){
		// GetInt returns 0 for a missing key, so the defaults are written once; the Initialize
		// flag then keeps later launches from overwriting the player's settings.
		if(PlayerPrefs.GetInt("Initialize") == 0){
			   // Default options if first time playing.
				PlayerPrefs.SetFloat("AutoSpeed", 1);
				PlayerPrefs.SetFloat("TextSpeed", 0.5f);
				PlayerPrefs.SetFloat("MasterVolume", 1);
				PlayerPrefs.SetFloat("SoundVolume", 1);
				PlayerPrefs.SetFloat("MusicVolume", 1);
				PlayerPrefs.SetInt("Initialize", 1);
		}
	}

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;
		Application.backgroundLoadingPriority = ThreadPriority.Low;

		// If a transition camera clone is still present when this scene starts, byebye sends it
		// the bye message after 0.3 s.
		GameObject findTransition = GameObject.Find("Transition Camera(Clone)");
		if(findTransition != null){
			Invoke("byebye", 0.3f);
		}

		Resources.UnloadUnusedAssets();
	}
		
	public void showAchievementsUI(){
		// When connected, every ending whose preference is 1 is unlocked again each time, and then
		// the achievements list opens. When not connected, the call only starts a connection, so
		// the list appears only on a later call.
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			if(PlayerPrefs.GetInt("Ending1") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_1");
			}
			if(PlayerPrefs.GetInt("Ending2") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_2");
			}
			if(PlayerPrefs.GetInt("Ending3") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_3");
			}
			if(PlayerPrefs.GetInt("Ending4") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_4");
			}
			if(PlayerPrefs.GetInt("Ending5") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_5");
			}
			if(PlayerPrefs.GetInt("Ending6") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_6");
			}
			if(PlayerPrefs.GetInt("Ending7") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_7");
			}
			if(PlayerPrefs.GetInt("Ending8") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_8");
			}
			if(PlayerPrefs.GetInt("Ending9") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_9");
			}
			if(PlayerPrefs.GetInt("Ending10") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_10");
			}
			if(PlayerPrefs.GetInt("Ending11") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_11");
			}
			if(PlayerPrefs.GetInt("Ending12") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_12");
			}
			if(PlayerPrefs.GetInt("Ending13") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_13");
			}
			if(PlayerPrefs.GetInt("Ending14") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_14");
			}
			if(PlayerPrefs.GetInt("Ending15") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_15");
			}
			if(PlayerPrefs.GetInt("Ending16") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_16");
			}
			if(PlayerPrefs.GetInt("Ending17") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_17");
			}
			if(PlayerPrefs.GetInt("Ending18") == 1){
				GooglePlayManager.Instance.UnlockAchievementById ("YOUR_ACHIEVEMENT_ID_ENDING_18");
			}
			GooglePlayManager.Instance.ShowAchievementsUI ();
		}
		else{
			GooglePlayConnection.Instance.Connect();
		}



	}

	public void loadEnding(int whichEnding){
		// The chosen ending number outlives the scene change by being stored in preferences under
		// endingToLoad.
		PlayerPrefs.SetInt("endingToLoad", whichEnding);
		StartGame();
	}

	void byebye(){
		GameObject findTransition = GameObject.Find("Transition Camera(Clone)");
		findTransition.SendMessage("bye");
	}



	public void StartGame(){
		// clickBlock stops further input during the 1.5 s before the asynchronous load of the main
		// scene begins.
		clickBlock.SetActive(true);
		Instantiate(transitionObject, new Vector3(0,0,-30), Quaternion.identity);
		Invoke("transitionToStart", 1.5f);
	}

	void transitionToStart(){
		SceneManager.LoadSceneAsync("Newest Super Ultimate Main Scene");
	}

	public void QuitGame(){
		Application.Quit();
	}

	void Update(){
		if(AO != null){
			print(AO.progress);
		}
	}



	
	public void LeaveTitle(){
		// The delays run from 0 to 0.05 s, so the layers start leaving slightly apart. Each move
		// lasts timing, while the sky, title and characters take twice that.
		Invoke("ParticleLeave", 0);
		Invoke("skyZoomIn", 0.03f);
		Invoke("CityLeave", 0.01f);
		Invoke("HillLeave", 0.02f);
		Invoke("StarsLeave", 0.03f);
		Invoke("TitleMove", 0.03f);
		Invoke("WaterLeave", 0.03f);
		Invoke("ChibiLeave", 0.04f);
		Invoke("GrassLeave", 0.05f);
		Invoke("CloudLeave", 0.05f);
		Invoke("CharasIn", 0.05f);
	}

	void skyZoomIn(){
		skyHolder.DOScale(1.15f, timing*2).SetEase(Ease.InOutSine);
	}

	void CloudLeave(){
		cloudsHolder.DOLocalMoveY(0.384f, timing, false).SetEase(Ease.InSine);
	}

	void ParticleLeave(){
		rain1.enableEmission = false;
		rain2.enableEmission = false;
		rain3.enableEmission = false;
	}

	void GrassLeave(){
		grassHolder.DOLocalMoveY(-0.718f, timing, false).SetEase(Ease.InSine);
	}

	void WaterLeave(){
		waterHolder.DOLocalMoveY(-0.949f, timing, false).SetEase(Ease.InSine);
	}

	void HillLeave(){
		hillHolder.DOLocalMoveY(-1.154f, timing, false).SetEase(Ease.InSine);
	}

	void StarsLeave(){
		starsHolder.DOLocalMoveY(1.069f, timing, false).SetEase(Ease.InSine);
	}

	void ChibiLeave(){
		chibiHolder.DOLocalMoveY(-1.2f, timing, false).SetEase(Ease.InSine);
	}

	void CrayonLeave(){
		crayonThingy.DOScale(1.1f, timing*1.4f).SetEase(Ease.InSine);
	}

	void CityLeave(){
		cityHolder.DOLocalMoveY(-1.898f, timing, false).SetEase(Ease.InSine);
	}

	void TitleMove(){
		// Keeps the title's current z, so only x and y move.
		title.DOLocalMove(new Vector3(-0.7f, 0.614f, title.transform.localPosition.z), timing*2, false).SetEase(Ease.InOutSine);
	}

	void CharasIn(){
		charas.DOLocalMoveY(0, timing*2, false).SetEase(Ease.OutSine);
	}


}
