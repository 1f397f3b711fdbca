/*
 * On Start, copies this object's referenced components into static fields of MainScript, chosen by
 * whichOne. A value of 1 fills the CG image, its white-out renderer and its holder; 3 fills the
 * second name text, its transform and its font. Any other value assigns nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class VariableStalker : MonoBehaviour {

	public int whichOne;
	public GameObject myGameObject;
	public Image myImage;
	public SpriteRenderer mySpriteRenderer;
	public SuperTextMesh mySuperTextMesh;
	public TextMeshProUGUI myTextMeshProUGUI;
	public Transform myTransform;
	public TMP_Text myTMP_Text;

	// Use this for initialization
	void Start () {
		if(whichOne == 1){
			MainScript.CGImage = myImage;
			MainScript.whiteOutCG = mySpriteRenderer;
			MainScript.CGImageHolder = myTransform;
		}
		else if(whichOne == 3){
			MainScript.name2 = myTextMeshProUGUI;
			MainScript.namer2 = myTransform;
			MainScript.nameFont2 = myTMP_Text;
		}
	}
}
