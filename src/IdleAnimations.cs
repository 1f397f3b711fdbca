/*
 * Runs an endless loop of random blinks on headAnimator: go rolls a number, may play Blink, then
 * schedules itself again through waiter after 0.2 to 2 seconds.
 */
using UnityEngine;

public class IdleAnimations : MonoBehaviour
{
    public Animator headAnimator;

    public int randomValue1 = 0;
    public float waitAfter = 0;

    public int max = 0;

    // Use this for initialization
    void Start()
    {
        go();
    }

    void go()
    {

        randomValue1 = Random.Range(1, 7);
        // max counts rolls other than 1; at 5 the roll is forced to 1 and the count restarts.
        if(max >= 5)
        {
            randomValue1 = 1;
            max = 0;
        }
        if (randomValue1 == 1)
        {
            // No blink is played while PatScript.patting is set.
            if(!PatScript.patting)
            {
                playBlink();
                // A further 1-in-8 roll adds a second blink a quarter second later.
                randomValue1 = Random.Range(1, 9);

                if (randomValue1 == 1)
                {
                    Invoke("playBlink", 0.25f);
                }
            }
        }
        else
        {
            max += 1;
        }
        waitAfter = Random.Range(0.2f, 2f);
        Invoke("waiter", waitAfter);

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
