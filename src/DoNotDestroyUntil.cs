using UnityEngine;

public class DoNotDestroyUntil : MonoBehaviour {
	public float deathTimer;
	// Use this for initialization
	void Start () {
		// Survives scene loads but is still removed deathTimer seconds after Start.
		DontDestroyOnLoad(gameObject);
		Destroy (gameObject, deathTimer);
	}
	

}
