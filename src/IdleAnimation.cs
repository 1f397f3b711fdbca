/*
 * Blinks the eyes at random intervals, unless the current eye sprite is listed in eyesToNotBlink.
 * go reschedules itself through waiter every 0.26 to 2 s.
 */
using UnityEngine;

public class IdleAnimation : MonoBehaviour {

    public Animator eyesAnimator;

    public int randomValue1;
    public float waitAfter;

    public int max;

    public Sprite[] eyesToNotBlink;

    public int dontDoIt;

    public SpriteRenderer myRenderer;

    void Start() {
        go();
    }

    void go() {
        // Integer Range excludes the maximum, so this picks 1 to 6: a one-in-six chance to blink.
        // max counts passes without a blink and resets only when it forces a blink at 5.
        randomValue1 = Random.Range(1, 7);

        if (max >= 5) {
            randomValue1 = 1;
            max = 0;
        }

        if (randomValue1 == 1) {

            playBlink();
            // Picks 1 to 8: a one-in-eight chance of a second blink 0.25 s later.
            randomValue1 = Random.Range(1, 9);

            if (randomValue1 == 1) {
                Invoke("playBlink", 0.25f);
            }
        }

        else {
            max++;
        }

        waitAfter = Random.Range(0.26f, 2f);
        Invoke("waiter", waitAfter);
    }

    void waiter() {
        go();
    }

    void playBlink() {

        dontDoIt = 0;
        foreach (Sprite mySprite in eyesToNotBlink) {
            if (mySprite == myRenderer.sprite) {
                dontDoIt = 1;
            }
        }
        if (dontDoIt == 0) {
            eyesAnimator.Play("BlinkEyes");
        }
    }
}
