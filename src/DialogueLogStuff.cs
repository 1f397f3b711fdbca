/*
 * Drives a dialogue log entry's UI: Texter sets the displayed line, and Charmer records a charm
 * number, turns on one of seven charm objects and tints crayonColor with the matching color.
 */
using UnityEngine;

public class DialogueLogStuff : MonoBehaviour {
	public UnityEngine.UI.Text dialogue;
	public GameObject myCharm1;
	public GameObject myCharm2;
	public GameObject myCharm3;
	public GameObject myCharm4;
	public GameObject myCharm5;
	public GameObject myCharm6;
	public GameObject myCharm7;

	public UnityEngine.UI.Image myCharm12;
	public UnityEngine.UI.Image myCharm22;
	public UnityEngine.UI.Image myCharm32;
	public UnityEngine.UI.Image myCharm42;
	public UnityEngine.UI.Image myCharm52;
	public UnityEngine.UI.Image myCharm62;
	public UnityEngine.UI.Image myCharm72;

	public UnityEngine.UI.Image crayonColor;
	public Color newColor1;
	public Color newColor2;
	public Color newColor3;
	public Color newColor4;
	public Color newColor5;
	public Color newColor6;
	public Color newColor7;

	public UnityEngine.UI.Image myBox;
	public int myCharmOld;

	public void Texter(string myString)
	{dialogue.text = myString;
	}

	/// <summary>
	/// Numbers map to slots unevenly: 1 to 4 use slots 1 to 4, 8 uses slot 5, 9 uses slot 6, and
	/// any other value, such as 5, 0 or 12, falls through to slot 7. Objects turned on earlier are
	/// not turned off.
	/// </summary>
	public void Charmer(int myCharm)
		{myCharmOld = myCharm;
		if(myCharm == 1)
		{myCharm1.SetActive(true);
		crayonColor.color = newColor1;
		}
		else if(myCharm == 2)
		{myCharm2.SetActive(true);
		crayonColor.color = newColor2;
		}
		else if(myCharm == 3)
		{myCharm3.SetActive(true);
		crayonColor.color = newColor3;
		}
		else if(myCharm == 4)
		{myCharm4.SetActive(true);
		crayonColor.color = newColor4;
		}
		else if(myCharm == 8)
		{myCharm5.SetActive(true);
		crayonColor.color = newColor5;
		}
		else if(myCharm == 9)
		{myCharm6.SetActive(true);
		crayonColor.color = newColor6;
		}
		else 
		{myCharm7.SetActive(true);
		crayonColor.color = newColor7;
		}
	}

}
