using UnityEngine;

public class DestoyIn : MonoBehaviour {
	public float deathTimer;
	// Use this for initialization
	void Start () {
		// deathTimer is in seconds from Start. Zero removes it after the current frame.
		Destroy (gameObject, deathTimer);
	}
	
}
