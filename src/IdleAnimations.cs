using UnityEngine;

public class IdleAnimations : MonoBehaviour
{
    public Animator headAnimator;

    public int test = 0;
    public float test2 = 0;

    public int max = 0;

    // Use this for initialization
    void Start()
    {
        go();
    }

    void go()
    {

        // Integer Range excludes 7, so a 1 in 6 chance; five misses in a row force a blink.
        test = Random.Range(1, 7);
        if(max >= 5)
        {
            test = 1;
            max = 0;
        }
        if (test == 1)
        {
            if(!PatScript.patting)
            {
                playBlink();
                // 1 in 8 chance of a second blink a quarter second later.
                test = Random.Range(1, 9);

                if (test == 1)
                {
                    Invoke("playBlink", 0.25f);
                }
            }
        }
        else
        {
            max += 1;
        }
        test2 = Random.Range(0.2f, 2f);
        // Reschedules itself, so checks repeat every 0.2 to 2 seconds.
        Invoke("waiter", test2);

    }

    void waiter()
    {
        go();
    }

    void playBlink()
    {
        headAnimator.Play("Blink");
    }
}
