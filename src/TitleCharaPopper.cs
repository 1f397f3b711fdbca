/*
 * Plays a timed title intro. Two Invoke chains start one second in and run side by side. One
 * slides three trailer objects into place one after another. The other drops three characters in,
 * each with a squash punch. It ends with a white flash, swaps the paper scene for the title scene,
 * then zooms the camera in slowly.
 */
using UnityEngine;
using DG.Tweening;
public class TitleCharaPopper : MonoBehaviour
{
    public Transform lily;
    public Transform nym;
    public Transform vicky;
    public SpriteRenderer whiteOut;
    public GameObject title;
    public GameObject paper;
    public GameObject characters1;
    public GameObject characters2;
    public Camera myCam;
    public GameObject everythingHolder;
    public Transform trailer1;
    public Transform trailer2;
    public Transform trailer3;
    public GameObject whitesHolder;

    // Start is called before the first frame update
    void Start()
    {
        // Invoke finds methods by their name strings, so renaming any chained method quietly stops
        // the sequence.
        Invoke("Start2", 1f);
        Invoke("Start3", 1f);
    }

    void Start3()
    {
        // Steps are 0.68s apart, so the trailers start at 1.0s, 1.68s and 2.36s after scene start.
        Invoke("trailer2Start", 0.68f);
        trailer1.DOLocalMoveY(0f,0.3f).SetEase(Ease.OutSine);
    }
    void trailer2Start()
    {
        Invoke("trailer3Start", 0.68f);
        trailer2.DOLocalMoveY(0f, 0.3f).SetEase(Ease.OutSine);
    }
    void trailer3Start()
    {
        trailer3.DOLocalMoveY(0f, 0.3f).SetEase(Ease.OutSine);
    }

    void Start2()
    {
        Invoke("lilyStart", 0.3f);
    }

    void lilyStart()
    {
        // Keeps the current z so draw depth is unchanged; the punch below is scheduled for when
        // this 0.3s move ends.
        lily.DOLocalMove(new Vector3(0f,-0.390135f,lily.localPosition.z), 0.3f).SetEase(Ease.OutSine);
        Invoke("lilyStart2", 0.3f);
        Invoke("nymStart", 0.68f);
    }

    void lilyStart2()
    {
        lily.DOPunchScale(new Vector3(-0.03f,0.01f,0f), 0.5f, 10, 0.75f);
    }

    void nymStart()
    {
        nym.DOLocalMove(new Vector3(-0.77f, -0.423f, nym.localPosition.z), 0.3f).SetEase(Ease.OutSine);
        Invoke("nymStart2", 0.3f);
        Invoke("vickyStart", 0.68f);
    }

    void nymStart2()
    {
        nym.DOPunchScale(new Vector3(-0.03f, 0.01f, 0f), 0.5f, 10, 0.75f);
    }

    void vickyStart()
    {
        vicky.DOLocalMove(new Vector3(0.77f, -0.4123189f, vicky.localPosition.z), 0.3f).SetEase(Ease.OutSine);
        Invoke("vickyStart2", 0.3f);
        // The fade starts about 3.34s in, near the end of Vicky's 0.5s punch that began at 2.96s.
        Invoke("fadeStart", 0.68f);
    }

    void vickyStart2()
    {
        vicky.DOPunchScale(new Vector3(-0.03f, 0.01f, 0f), 0.5f, 10, 0.75f);
    }

    void fadeStart()
    {
        whiteOut.DOFade(1f, 0.2f);
        // The swap waits for the 0.2s fade, so scene changes happen while the screen is fully
        // white.
        Invoke("fadeEnd", 0.2f);
    }

    void fadeEnd()
    {
        paper.SetActive(false);
        title.SetActive(true);
        characters1.SetActive(false);
        whitesHolder.SetActive(false);
        characters2.SetActive(true);
        everythingHolder.SetActive(true);
        // The 10s zoom and scale-up keep running while the 0.2s fade-out below reveals the new
        // scene.
        myCam.DOOrthoSize(1.04f, 10f);
        characters2.transform.DOScale(new Vector3(0.6562632f, 0.6562632f, 0.6562632f), 10f);
        title.transform.DOScale(new Vector3(0.115f, 0.115f, 0.115f), 10f);
        whiteOut.DOFade(0f, 0.2f);
    }
}
