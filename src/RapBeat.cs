/*
 * Runs a timed intro after Start. It finds the music source, two cameras and a holder transform by
 * object name, then schedules everything with Invoke. The holder gets four scale punches, part1
 * plays, and then part2 plays. After that the two cameras start an endless four-step zoom-and-tilt
 * loop. Each step schedules the next, and each step checks stopper2 first, so setting it ends the
 * loop.
 */
using UnityEngine;
using DG.Tweening;


public class RapBeat : MonoBehaviour
{
    public AudioSource myAudio;
    public AudioClip part1;
    public AudioClip part2;
    public Camera Cam1;
    public Camera Cam2;
    public float speed;
    public bool stopper2;
    public Transform LilyHolder;


    void Start ()
    {
        myAudio = GameObject.Find("BGM").GetComponent<AudioSource>();
        Cam1 = GameObject.Find("Character Camera").GetComponent<Camera>();
        Cam2 = GameObject.Find("Background Camera").GetComponent<Camera>();
        LilyHolder = GameObject.Find("Lily Holder").GetComponent<Transform>();

        // part1 starts 1s after Start. part2 follows 2.7s later, at 3.7s, replacing the clip on
        // the same source.
        Invoke("part11", 1f);

        // The punches land 0.4s plus 0.68, 1.36, 2.04 and 2.72s, which is 1.08, 1.76, 2.44 and
        // 3.12s after Start.
        Invoke("jump1", 0.4f);
    }

    void jump1()
    {
        Invoke("jump", 0.68f);
        Invoke("jump", 1.36f);
        Invoke("jump", 2.04f);
        Invoke("jump", 2.72f);
    }

    void jump()
    {
        // Stops any running tween on the holder without completing it, so a new punch never stacks
        // on an unfinished one. The punch itself is 0.5s long, with vibrato 10 and elasticity
        // 0.75.
        LilyHolder.DOKill(false);
        LilyHolder.DOPunchScale(new Vector3(-0.085f,0.0365f,0), 0.5f, 10, 0.75f);
    }

    void part11()
    {
        myAudio.clip = part1;
        myAudio.Play();

        Invoke("part22", 2.7f);
    }

    void part22()
    {
        myAudio.clip = part2;
        myAudio.Play();

        CamMovement();
    }

	void stopper()
    {
        // Once this is set, the next scheduled step does nothing and schedules nothing more.
        // Tweens already running still finish.
        stopper2 = true;
    }

    /// <summary>
    /// The loop has four steps: zoom to 0.8 with a 10° tilt, back to size 1 and 0°, zoom to 0.8
    /// with a -10° tilt, then back again. Each step waits speed seconds before the next, so one
    /// cycle takes 4*speed. For example, speed 0.5 gives 2s.
    /// </summary>
    void CamMovement()
    {
        if (!stopper2)
        {
            Cam1.DOOrthoSize(0.8f, speed).SetEase(Ease.InOutSine);
            Cam2.DOOrthoSize(0.8f, speed).SetEase(Ease.InOutSine);

            Cam1.transform.DOLocalRotate(new Vector3(0, 0, 10), speed, RotateMode.Fast).SetEase(Ease.InOutSine);
            Cam2.transform.DOLocalRotate(new Vector3(0, 0, 10), speed, RotateMode.Fast).SetEase(Ease.InOutSine);

            Invoke("CamMovement2", speed);
        }
    }

    void CamMovement2()
    {
        if (!stopper2)
        {
            Cam1.DOOrthoSize(1, speed).SetEase(Ease.InOutSine);
            Cam2.DOOrthoSize(1, speed).SetEase(Ease.InOutSine);

            Cam1.transform.DOLocalRotate(new Vector3(0, 0, 0), speed, RotateMode.Fast).SetEase(Ease.InOutSine);
            Cam2.transform.DOLocalRotate(new Vector3(0, 0, 0), speed, RotateMode.Fast).SetEase(Ease.InOutSine);

            Invoke("CamMovement3", speed);
        }
    }

    void CamMovement3()
    {
        if (!stopper2)
        {
            Cam1.DOOrthoSize(0.8f, speed).SetEase(Ease.InOutSine);
            Cam2.DOOrthoSize(0.8f, speed).SetEase(Ease.InOutSine);

            Cam1.transform.DOLocalRotate(new Vector3(0, 0, -10), speed, RotateMode.Fast).SetEase(Ease.InOutSine);
            Cam2.transform.DOLocalRotate(new Vector3(0, 0, -10), speed, RotateMode.Fast).SetEase(Ease.InOutSine);

            Invoke("CamMovement4", speed);
        }
    }

    void CamMovement4()
    {
        if (!stopper2)
        {
            Cam1.DOOrthoSize(1, speed).SetEase(Ease.InOutSine);
            Cam2.DOOrthoSize(1, speed).SetEase(Ease.InOutSine);

            Cam1.transform.DOLocalRotate(new Vector3(0, 0, 0), speed, RotateMode.Fast).SetEase(Ease.InOutSine);
            Cam2.transform.DOLocalRotate(new Vector3(0, 0, 0), speed, RotateMode.Fast).SetEase(Ease.InOutSine);

            Invoke("CamMovement", speed);
        }
    }

}
