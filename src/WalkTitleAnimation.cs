/*
 * Animates a title-screen sprite in one of two ways: a single 10-second eased slide to local x
 * 1.4, or an endless walk. In the walk, startWalk and endWalk call each other through Invoke every
 * mySpeed seconds, raising and lowering the object by amount.
 */
using UnityEngine;
using DG.Tweening;

public class WalkTitleAnimation : MonoBehaviour {

	public Transform myTransform;
	public float mySpeed;
	public float amount;
	public float myRotation;
	public bool whichRotation;
	public bool onlyOnceRight;
	public float startZ;

	// Use this for initialization
	void Start () {
		startZ = transform.localEulerAngles.z;
		if(onlyOnceRight){
			myTransform.DOLocalMoveX(1.4f, 10.0f).SetEase(Ease.OutSine);
		}
		else{
			startWalk();
		}
	}

	void startWalk(){
		myTransform.DOLocalMoveY(myTransform.localPosition.y + amount, mySpeed, false);
		if(myRotation != 0){
			if(whichRotation == false){
				// The tilt lasts mySpeed*2, one full rise and fall, and whichRotation flips so
				// successive steps tilt to startZ + myRotation and then startZ - myRotation.
				myTransform.DOLocalRotate(new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y, startZ + myRotation), mySpeed*2);
				whichRotation = true;
			}
			else if(whichRotation == true){
				myTransform.DOLocalRotate(new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y, startZ + (myRotation * -1)), mySpeed*2);
				whichRotation = false;
			}
		}
		Invoke("endWalk", mySpeed);
	}

	void endWalk(){
		myTransform.DOLocalMoveY(myTransform.localPosition.y - amount, mySpeed, false);
		Invoke("startWalk", mySpeed);
	}
}
