/*
 * Every physics step, while myTransform is at x of at least moveSpot, this object is placed
 * moveAmount to the left of myTransform, keeping myTransform's y and z.
 */
using UnityEngine;

public class TitleCloudMover : MonoBehaviour {

	public Transform myTransform;
	public float moveSpot;
	public float moveAmount;
	
	// Update is called once per frame
	void FixedUpdate () {
		
		if(myTransform.position.x >= moveSpot)
		{
			transform.position = new Vector3(myTransform.position.x - moveAmount, myTransform.position.y, myTransform.position.z);
		}
		
	}
}
