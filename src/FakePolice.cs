/*
 * Flashes a sprite between translucent blue and red to mimic police lights, then fades it out and
 * destroys the object. Each step tweens the color for 0.2 s and invokes the next step, giving
 * twelve alternating tweens, six of each color, over 2.4 s.
 */
using UnityEngine;
using DG.Tweening;

public class FakePolice : MonoBehaviour {

    public SpriteRenderer blue;
    public Color color1;
    public Color color2;

    void Start() {
        color1 = Color.blue;
        color1.a = 0.3f;
        color2 = Color.red;
        color2.a = 0.3f;
        blue.DOColor(color1, 0.2f);
        Invoke("part2", 0.2f);
    }

    void part2() {
        blue.DOColor(color2, 0.2f);
        Invoke("part3", 0.2f);
    }

    void part3() {
        blue.DOColor(color1, 0.2f);
        Invoke("part4", 0.2f);
    }

    void part4() {
        blue.DOColor(color2, 0.2f);
        Invoke("part5", 0.2f);
    }

    void part5() {
        blue.DOColor(color1, 0.2f);
        Invoke("part6", 0.2f);
    }

    void part6() {
        blue.DOColor(color2, 0.2f);
        Invoke("part7", 0.2f);
    }

    void part7() {
        blue.DOColor(color1, 0.2f);
        Invoke("part8", 0.2f);
    }

    void part8() {
        blue.DOColor(color2, 0.2f);
        Invoke("part9", 0.2f);
    }

    void part9() {
        blue.DOColor(color1, 0.2f);
        Invoke("part10", 0.2f);
    }

    void part10() {
        blue.DOColor(color2, 0.2f);
        Invoke("part11", 0.2f);
    }

    void part11() {
        blue.DOColor(color1, 0.2f);
        Invoke("part12", 0.2f);
    }

    void part12() {
        blue.DOColor(color2, 0.2f);
        Invoke("end", 0.2f);
    }

    /// <summary>
    /// Reuses blue with alpha 0 so the last tween fades the sprite out; the one-second delay on
    /// Destroy lets that 0.2 s fade finish.
    /// </summary>
    void end() {
        color1.a = 0f;
        blue.DOColor(color1, 0.2f);
        Destroy(gameObject, 1f);
    }

}
