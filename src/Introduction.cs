/*
 * Runs the character's entrance as two timed stages of tweens and sounds, then hands control back
 * to the camera holder. Start finds that object and begins the first stage; Invoke chains the
 * rest.
 */
using UnityEngine;
using DG.Tweening;

public class Introduction : MonoBehaviour {

    public GameObject introCamera;

    public GameObject lilyHolder1;
    public GameObject lilyHolder2;
    public GameObject lilyHolder3;

    public GameObject lilySheet;

    public Transform lilyBlack;
    public Transform lilyShadow;
    public AudioSource SoundEffects;

    public AudioClip charaIntro;
    public AudioClip drumSound;
    public AudioClip paperSound;

    public GameObject mainCam;

    void Start () {

        mainCam = GameObject.Find("Cameras Holder");
        LILYENTRANCE2();
    }
    /// <summary>
    /// Stage one slides lilyHolder1, tilts lilyHolder3 and spins lilyHolder2 four full turns (1440
    /// degrees around y) over 2 s; the next stage starts at 1.8 s, before the spin ends.
    /// </summary>
    void LILYENTRANCE2() {

        lilyHolder1.transform.DOLocalMove(new Vector3(3.86f, -1f, 7.91f), 1.75f, false);
        lilyHolder3.transform.DOLocalRotate(new Vector3(0f, 0f, -5f), 1.75f, RotateMode.Fast);
        lilyHolder2.transform.DOLocalRotate(new Vector3(0f, 360 * 4, 0f), 2f, RotateMode.FastBeyond360);
        SoundEffects.PlayOneShot(charaIntro, 1.0F);
        Invoke("LILYENTRANCE3", 1.8f);
    }
    void LILYENTRANCE3() {

        lilyHolder2.transform.DOPunchScale(new Vector3(-0.085f, 0.0365f, 0), 0.5f, 10, 0.75f);
        lilyHolder1.transform.DOLocalMove(new Vector3(4.46f, -1f, 7.91f), 4f, false);
        lilyBlack.DOLocalMove(new Vector3(0.7f, -7.4f, 0f), 4f, false);
        lilyShadow.DOLocalMove(new Vector3(0.7f, -7.4f, 0f), 4f, false);
        lilySheet.transform.DOLocalMove(new Vector3(-2.59f, -4.81f, 8.51f), 0.75f, false);
        lilySheet.transform.DOLocalRotate(new Vector3(0f, 0f, 11f), 5f, RotateMode.Fast);
        SoundEffects.PlayOneShot(drumSound, 1.0F);
        // The paper sound comes 0.25 s into this stage, and the message to the camera holder comes
        // 3.25 s in, 5.05 s after Start.
        Invoke("LILYENTRANCE4", 3.25f);

        Invoke("LILYENTRANCEPAPER", 0.25f);
    }
    void LILYENTRANCEPAPER(){
        SoundEffects.PlayOneShot(paperSound, 1.0F);
    }

    void LILYENTRANCE4 () {

        // Calls the LILYENTRANCE4 method on the camera holder's components.
        mainCam.SendMessage("LILYENTRANCE4");
    }
}
