/*
 * Every 2.5 seconds, eases the local Z rotation over 2.5s toward a random angle between 2 and 4
 * degrees.
 */
using UnityEngine;
using DG.Tweening;

public class RotateTextBox : MonoBehaviour {

	void Start ()
    {
        InvokeRepeating("changer", 0, 2.5f);
    }

    void changer()
    {
        transform.DOLocalRotate(new Vector3(0, 0, Random.Range(2f, 4f)), 2.5f, RotateMode.Fast).SetEase(Ease.InOutSine);
    }
}
