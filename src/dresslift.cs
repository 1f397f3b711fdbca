/*
 * Lets the player drag across five dress objects while the mouse button is held. A press that
 * lands on "Dress 1" starts the drag. While it lasts, the star follows the pointer, sweat
 * particles start after 1.5 seconds, and whichever dress collider is under the pointer becomes the
 * single visible dress. On release, the shown dress steps back one index at a time until dress 1
 * is showing.
 */
using UnityEngine;
using DG.Tweening;

public class DressLift : MonoBehaviour {

	public Ray ray;
	public RaycastHit2D hit2d;

	public GameObject dress1;
	public GameObject dress2;
	public GameObject dress3;
	public GameObject dress4;
	public GameObject dress5;

	public bool dressON;
	public string currentHit;

	public int whichOne;
	public float counter;

	public SpriteRenderer blush;
	public ParticleSystem sweat1;
	public ParticleSystem sweat2;

	public float counter2;

	public Transform star;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// A zero-length raycast from the pointer's world point returns the collider under the
		// cursor, if there is one.
		hit2d = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

		if(Input.GetMouseButtonDown(0)){
			if(hit2d.transform != null && hit2d.transform.name == "Dress 1"){
				dressON = true;
				currentHit = hit2d.transform.name;
			}
			counter2 = 0;
			// Clear stops every DOTween tween, so the blush fade-in and fade-out never run
			// together; the fade-in starts on any press, even one that misses Dress 1.
			DOTween.Clear();
			blush.DOFade(1, 3);
		}

		if(Input.GetMouseButtonUp(0)){
			dressON = false;
			counter = 0;
			DOTween.Clear();
			blush.DOFade(0, 1);
			sweat1.enableEmission = false;
			sweat2.enableEmission = false;
			star.position = new Vector3(500,500,500);
		}


		if(dressON == true){


			star.position = new Vector3(hit2d.point.x, hit2d.point.y, -8);
			counter2 = counter2 + Time.deltaTime;
			if(counter2 >= 1.5f){
				sweat1.enableEmission = true;
				sweat2.enableEmission = true;
			}


			if(hit2d.transform != null){
			// Comparing with currentHit swaps dresses only when the pointer enters a different
			// dress, not on every frame it stays over one.
			if(hit2d.transform.name == "Dress 1" && currentHit != "Dress 1"){
				turnOffDresses();
				dress1.SetActive(true);
				whichOne = 1;
				currentHit = hit2d.transform.name;
			}

			else if(hit2d.transform.name == "Dress 2" && currentHit != "Dress 2"){
				turnOffDresses();
				dress2.SetActive(true);
				whichOne = 2;
				currentHit = hit2d.transform.name;
			}

			else if(hit2d.transform.name == "Dress 3" && currentHit != "Dress 3"){
				turnOffDresses();
				dress3.SetActive(true);
				whichOne = 3;
				currentHit = hit2d.transform.name;
			}

			else if(hit2d.transform.name == "Dress 4" && currentHit != "Dress 4"){
				turnOffDresses();
				dress4.SetActive(true);
				whichOne = 4;
				currentHit = hit2d.transform.name;
			}

			else if(hit2d.transform.name == "Dress 5" && currentHit != "Dress 5"){
				turnOffDresses();
				dress5.SetActive(true);
				whichOne = 5;
				currentHit = hit2d.transform.name;
			}
			}


		}

		else if(dressON == false && whichOne != 1){
			// counter is zeroed on release, so the first step back happens that same frame and
			// later ones every 0.05 s; from dress 5 it takes four steps to reach dress 1.
			counter = counter -Time.deltaTime;
			if(counter <= 0){
				counter = 0.05f;
				if(whichOne == 5){
					turnOffDresses();
					dress4.SetActive(true);
					whichOne = 4;
				}
				else if(whichOne == 4){
					turnOffDresses();
					dress3.SetActive(true);
					whichOne = 3;
				}
				else if(whichOne == 3){
					turnOffDresses();
					dress2.SetActive(true);
					whichOne = 2;
				}
				else if(whichOne == 2){
					turnOffDresses();
					dress1.SetActive(true);
					whichOne = 1;
				}
			}

		}


	}

	void turnOffDresses(){
		dress1.SetActive(false);
		dress2.SetActive(false);
		dress3.SetActive(false);
		dress4.SetActive(false);
		dress5.SetActive(false);
	}
}
