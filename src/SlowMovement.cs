using UnityEngine;

public class SlowMovement : MonoBehaviour {

	/// <summary>
	/// Constant drift in world units per second, amount on X and amount2 on Y.
	/// </summary>
	public float amount;
	public float amount2;
	
	// Update is called once per frame
	void Update () {
	
		transform.Translate(new Vector3(amount, amount2, 0) * Time.deltaTime);
	
	}
}
