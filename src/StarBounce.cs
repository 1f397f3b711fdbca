/*
 * Loops an animation on myTransform by chaining Invoke calls, each delayed by the tween length.
 * Non-city objects get a random rise-and-fall height from 0.01 to 0.05 and a step time from 0.6 to
 * 2.5 seconds, moving up and then down by the same amount. City objects repeat a punch-scale
 * instead.
 */
using UnityEngine;

using DG.Tweening;


public class StarBounce : MonoBehaviour {
	public Transform myTransform;
	public float mySpeed;
	public float RandomAmount;
	public bool city;
	public float howMuch;
	public bool isForTrailer;

	// Use this for initialization
	void Start () {
		if (city) {
			cityWalk ();
		} else {
			RandomAmount = Random.Range (0.01f, 0.05f);
			mySpeed = Random.Range (0.6f, 2.5f);
			startWalk ();
		}
	}

	void startWalk(){
		myTransform.DOLocalMoveY (myTransform.localPosition.y + RandomAmount, mySpeed).SetEase (Ease.InOutSine);
		Invoke ("endWalk", mySpeed);
	}
	
	void endWalk(){
		myTransform.DOLocalMoveY (myTransform.localPosition.y - RandomAmount, mySpeed).SetEase (Ease.InOutSine);
		Invoke ("startWalk", mySpeed);
	}

	void cityWalk(){
		if (!isForTrailer) {
			// Here endCityWalk waits mySpeed and then schedules cityWalk after another mySpeed.
			// With mySpeed 1, a punch starts every 2 seconds.
			myTransform.DOPunchScale (new Vector3 (howMuch, howMuch * -1, 0.16f), mySpeed, 5, 2);
			Invoke ("endCityWalk", mySpeed);
		} else
		{
			myTransform.DOKill(false);
			myTransform.DOPunchScale (new Vector3 (howMuch * -1, howMuch, 0.16f), mySpeed, 6, 1.25f);
			// The trailer path calls endCityWalk immediately, so with mySpeed 1 it punches every 1
			// second. DOKill stops any tween still running on myTransform first.
			endCityWalk();
		}

	}

	void endCityWalk(){
		Invoke ("cityWalk", mySpeed);
	}

}
