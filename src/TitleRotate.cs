/*
 * Runs an endless back-and-forth. A whichOne of 0 rotates between Z angles 10 and 5, and a
 * whichOne of 1 moves between y -6.78 and -6.83. Each step lasts time, and Invoke starts the next
 * step after the same time. Other whichOne values do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class TitleRotate : MonoBehaviour {

	public float time;
	public int whichOne;

	void Start () {

		if(whichOne == 0)
		{
			Part1();
		}else if(whichOne == 1)
		{
			Part3();
		}
		
	}
	void Part1(){

		transform.DORotate (new Vector3 (0, 0, 10), time).SetEase (Ease.InOutQuad);
		Invoke ("Part2", time);

	}

	void Part2(){
		transform.DORotate (new Vector3 (0, 0, 5), time).SetEase (Ease.InOutQuad);
		Invoke ("Part1", time);
	}

	void Part3(){


		transform.DOMove (new Vector3(transform.position.x, -6.78f, transform.position.z), time).SetEase (Ease.InOutQuint);
		Invoke ("Part4", time);

		

	}

	void Part4(){
		
		transform.DOMove (new Vector3(transform.position.x, -6.83f, transform.position.z), time).SetEase (Ease.InOutQuint);
		Invoke ("Part3", time);
	}




}
