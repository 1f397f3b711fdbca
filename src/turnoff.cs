using UnityEngine;
using DG.Tweening;

/// <summary>
/// Disables its own object as soon as it starts, so a scene can keep an object ready but hidden
/// until it is enabled elsewhere.
/// </summary>
public class TurnOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}
}
