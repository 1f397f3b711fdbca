/*
 * Picks one random ending object to show, then after 0.2 seconds detaches myTransform, places it
 * further back and tweens it in from zero scale with DOTween.
 */
using UnityEngine;
using DG.Tweening;

public class EndingChooser : MonoBehaviour
{
	public GameObject[] myList;
	public Transform myTransform;

	public Vector3 startSpot;
	// Use this for initialization

	void Awake()
	{
		myTransform.localScale = new Vector3(0,0,0);
	}

	void Start ()
	{
		// The integer Random.Range excludes its maximum, so with 22 entries i is 0 to 16; with
		// GoreToggle 0, indices 0, 10, 11, 13 and 15 swap to 17 through 21.
		int i = Random.Range(0, myList.Length-5);
		if(PlayerPrefs.GetInt("GoreToggle") == 0)
		{
			if(i == 0){i = 17;}
			if(i == 10){i = 18;}
			if(i == 11){i = 19;}
			if(i == 13){i = 20;}
			if(i == 15){i = 21;}
		}
		myList[i].SetActive(true);
		Invoke("GO", .2F);
		}

	void GO()
	{
		myTransform.localPosition = new Vector3(0,0,0);
		myTransform.localEulerAngles = new Vector3(0,0,0);
		startSpot = transform.position;
		// Moved under the grandparent, myTransform is no longer a descendant of this object, so
		// the destroy 11 seconds later, after the 10-second move ends, leaves it in place.
		myTransform.parent = transform.parent.transform.parent;
		myTransform.localPosition = new Vector3(0,0,100);
		myTransform.DOMove(startSpot, 10).SetEase(Ease.OutSine);
		myTransform.DOScale(new Vector3(1, 1, 1), 8).SetEase(Ease.InSine); 
		Destroy(gameObject, 11);
	}

	void die()
	{
		Destroy(gameObject);
	}

}
