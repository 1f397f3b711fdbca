/*
 * Public ON and OFF methods show and hide the myDescr object.
 */
using UnityEngine;
using DG.Tweening;

public class TurnOnDescr : MonoBehaviour {

	public GameObject myDescr;

	public void ON() {
		myDescr.SetActive(true);
	}

	public void OFF(){
		myDescr.SetActive(false);
	}
}
