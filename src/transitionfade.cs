/*
 * Animates a scene transition on an object that survives scene loads. The full version slides a
 * black panel in, then brings in grass and three character layers at staggered times, loading the
 * title scene at 1.5 s when goHome is set; bye runs the matching exit. The small version shows one
 * of three random sprite pairs with a hop and a sound, and bye2 ends either version.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class TransitionFade : MonoBehaviour {

	public Transform Black;
	public Transform Lily;
	public Transform Vicky;
	public Transform Nym;
	public Transform Grass;

	public bool smolTransition;
	public Sprite[] sprites;
	public Sprite sprite1;
	public Sprite sprite2;
	public SpriteRenderer spriter;
	public Transform spriteholder;
	public GameObject sound;

	public bool goHome;


	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		if(!smolTransition){
			Black.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutSine);
			Invoke("GrassTime", 0.5f);
			Invoke("LilyTime", 0.75f);
			Invoke("VickyTime", 0.9f);
			Invoke("NymTime", 1.05f);
			if(goHome){
				Invoke("goHomer", 1.5f);
			}

		}
		else{
			Invoke("Part2", 0.4f);
			// At 4 s, killMe sends SmallTransitionOff to the object named Cameras Holder.
			Invoke("killMe", 4.0f);
		}


	}

	void goHomer(){
		SceneManager.LoadSceneAsync("Title Screen New");
	}

	void Part2(){
		// The int overload of Random.Range excludes its upper bound, so rnd is 1, 2 or 3. Pair n
		// uses sprites[2n-2] and sprites[2n-1], so sprites needs six entries, and each pair slides
		// to its own height. For example, rnd 2 gives sprites 2 and 3 at y -0.37.
		int rnd = Random.Range(1,4);
		if(rnd == 1){
			sprite1 = sprites[0];
			sprite2 = sprites[1];

			spriteholder.DOLocalMoveY(-0.14f, 0.5f).SetEase(Ease.OutSine);
		}
		else if(rnd == 2){
			sprite1 = sprites[2];
			sprite2 = sprites[3];

			spriteholder.DOLocalMoveY(-0.37f, 0.5f).SetEase(Ease.OutSine);
		}
		else if(rnd == 3){
			sprite1 = sprites[4];
			sprite2 = sprites[5];

			spriteholder.DOLocalMoveY(-0.42f, 0.5f).SetEase(Ease.OutSine);
		}
		spriter.sprite = sprite1;

		Invoke("Part3", 0.5f);

	}

	void Part3(){
		// Part3 runs 0.5 s after Part2, as the slide ends, and swaps to the pair's second sprite
		// with a squash punch and a sound.
		spriteholder.DOPunchScale(new Vector3(0.2f, -0.1f, 0), 0.5f, 10, 0.75f);
		sound.SetActive(true);
		spriter.sprite = sprite2;
	}

	void Part4(){
		spriteholder.DOLocalMoveY(-2.4f, 0.5f).SetEase(Ease.InSine);
	}

	void killMe(){
		GameObject camerasHolder = GameObject.Find("Cameras Holder");
		camerasHolder.SendMessage("SmallTransitionOff");
	}

	public void bye2(){
		if(!smolTransition){
			// Kills Black's running tweens without completing them, so the exit slide starts from
			// wherever the entrance left it.
			DOTween.Kill(Black, false);
			Black.DOLocalMoveX(-5, 1).SetEase(Ease.Linear);
		}
		// Part4 drops the sprite holder at 0.3 s, and the object is destroyed at 1 s.
		Invoke("Part4", 0.3f);
		Destroy(gameObject, 1);

	}

	void GrassTime(){
		Grass.DOLocalMove(new Vector3(0, -0.65f, 14.38f), 0.25f).SetEase(Ease.OutSine);
	}

	void LilyTime(){
		Lily.DOLocalMove(new Vector3(-2.63f, -10.27f, 0.031f), 0.25f).SetEase(Ease.OutSine);
	}

	void VickyTime(){
		Vicky.DOLocalMove(new Vector3(-3.86f, -10.92f, 0.103f), 0.25f).SetEase(Ease.OutSine);
	}

	void NymTime(){
		Nym.DOLocalMove(new Vector3(-5.46f, -10.39f, -0.0176f), 0.25f).SetEase(Ease.OutSine);
	}

	public void bye(){

		// The exit runs in reverse of the entrance: Lily at 0 s, Vicky at 0.15 s, Nym and the
		// black panel at 0.35 s, and grass last at 0.55 s. Destroying the object at 1.5 s lets
		// every 0.25 to 0.5 s tween finish first.
		Invoke("BlackMove", 0.35f);
		Invoke("GrassTime2", 0.55f);
		Invoke("NymTime2", 0.35f);
		Invoke("VickyTime2", 0.15f);
		Invoke("LilyTime2", 0.0f);
		Destroy(gameObject, 1.5f);
	}

	void BlackMove(){
		Black.DOLocalMoveX(-4, 0.5f).SetEase(Ease.InSine);
	}

	void GrassTime2(){
		Grass.DOLocalMove(new Vector3(0, -0.9f, 14.38f), 0.25f).SetEase(Ease.OutSine);
	}

	void LilyTime2(){
		Lily.DOLocalMove(new Vector3(2.61f, -19.34f, 0.031f), 0.25f).SetEase(Ease.OutSine);
	}

	void VickyTime2(){
		Vicky.DOLocalMove(new Vector3(-3.86f, -20.82f, 0.103f), 0.25f).SetEase(Ease.OutSine);
	}

	void NymTime2(){
		Nym.DOLocalMove(new Vector3(-10.63f, -19.33f, -0.0176f), 0.25f).SetEase(Ease.OutSine);
	}
}
