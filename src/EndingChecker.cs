/*
 * Reveals an unlocked ending image: when the saved key "Ending" plus myInt, for example "Ending3",
 * is 1, myImage2 is shown if assigned, otherwise myImage.
 */
using UnityEngine;

public class EndingChecker : MonoBehaviour
{
	public int myInt;
	public GameObject myImage;
	public GameObject myImage2;
	public int intCheck;
	public bool altImage;
	// Use this for initialization
	void Start ()
	{
		intCheck = PlayerPrefs.GetInt("Ending" + myInt);
		if (intCheck == 1)
		{
			if(myImage2 != null){myImage2.SetActive(true);}
			else{myImage.SetActive(true);}
			// For endings 1, 10, 11, 12 and 14 with GoreToggle 0, also its value when never saved,
			// myImage replaces myImage2.
			if(myInt == 1 || myInt == 14 || myInt == 12 || myInt == 11 || myInt == 10)
			{if(PlayerPrefs.GetInt("GoreToggle") == 0)
				{
				if(myImage2 != null){myImage2.SetActive(false);}
				myImage.SetActive(true);
					}
				}
			
			}
		}
}
