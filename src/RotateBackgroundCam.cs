/*
 * Slowly wobbles the camera toward a random tilt of up to 1° on X and Y every 5 seconds, and lets
 * a toggle switch this on or off.
 */
using UnityEngine;
using DG.Tweening;

public class RotateBackgroundCam : MonoBehaviour
{
    void Start()
    {
        // A saved value of 0 means the wobble is on. A key that was never saved also reads 0, so
        // the wobble is on by default.
        if(PlayerPrefs.GetInt("CamWobble") == 0)
        {
            InvokeRepeating("changer", 0, 5);
        }
    }

    void changer()
    {
        transform.DOLocalRotate(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0), 5, RotateMode.Fast).SetEase(Ease.InOutSine);
    }

    public void doStuff(bool yesNo)
    {
        if (yesNo)
        {
            InvokeRepeating("changer", 0, 5);
            PlayerPrefs.SetInt("CamWobble", 0);
        }
        else
        {
            transform.DOKill(false);
            CancelInvoke();
            // Turning the wobble off eases the camera back to zero rotation over 0.5s and saves 1.
            transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast).SetEase(Ease.InOutSine);
            PlayerPrefs.SetInt("CamWobble", 1);
        }
    }
}
