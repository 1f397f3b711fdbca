using UnityEngine;

/// <summary>
/// Copies only position each frame; rotation and scale of myTransform stay unchanged.
/// </summary>
public class Attach : MonoBehaviour {
    public Transform myTransform;
    public Transform attachPoint;//附着点

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Runs every frame, so the object trails the anchor's latest position.
        myTransform.position = attachPoint.position;//让自己的Transform的position等于采集点的position
	}
}
