using UnityEngine;
using DG.Tweening;

public class JiggleHeart : MonoBehaviour {
    public float amount;
    // Use this for initialization
    void Start () {
        // Relative turn by amount on z, yoyo looping forever, one second each way.
        transform.DORotate(new Vector3(0, 0, amount), 1f).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
