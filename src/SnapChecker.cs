/*
 * Shows a snapshot image when PlayerPrefs "Snapshot" plus myInt is 1, preferring myImage2 when it
 * is assigned. Nothing is shown when the key is 0 or missing.
 */
using UnityEngine;

public class SnapChecker : MonoBehaviour {

	public int myInt;
	public GameObject myImage;
	public GameObject myImage2;
	public int intCheck;
	public bool altImage;
	
	void Start(){
		intCheck = PlayerPrefs.GetInt("Snapshot" + myInt);
		if(intCheck == 1)
		{
			if(myImage2 != null)
			{
				myImage2.SetActive(true);
			}else{
				myImage.SetActive(true);
			}
			// For snapshot 17, with GoreToggle at 0, myImage is shown instead of myImage2.
			if(myInt == 17)
			{
				if(PlayerPrefs.GetInt("GoreToggle") == 0)	
				{
					if(myImage2 != null)
					{
						myImage2.SetActive(false);
					}
					myImage.SetActive(true);
				}
			}
		}

	}

}
