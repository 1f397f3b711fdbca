using UnityEngine;
using DG.Tweening;

/// <summary>
/// Detaches the object at start so it no longer follows its parent's movement or scale.
/// </summary>
public class Unparent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.parent = null;
	}
}
