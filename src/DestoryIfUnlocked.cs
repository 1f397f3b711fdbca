using UnityEngine;

public class DestoryIfUnlocked : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A missing Unlock key reads as 0, so the object stays.
		if(PlayerPrefs.GetInt("Unlock") ==1 )
		{Destroy(gameObject);
		}
	}
	

}
