/*
 * Deactivates a sprite's object once it is fully transparent, checking from one second after
 * enabling; setting DoAFade instead starts a two-second fade to opaque.
 */
using UnityEngine;
using DG.Tweening;

public class Fader : MonoBehaviour {

    public float timer;
    public SpriteRenderer myRenderer;
    public bool DoAFade;

    void OnEnable() {
        timer = 0;
    }

    void Update () {
        if (DoAFade == false) {
			timer += Time.deltaTime;

			if (timer >= 1) {
				if (myRenderer.color.a == 0) {
					timer = 0;
					gameObject.SetActive (false);
				}
			}
		} else {

            myRenderer.DOFade(1, 2);
            // Cleared right away, so each request starts the fade tween only once.
            DoAFade = false;
        }
	}
}
