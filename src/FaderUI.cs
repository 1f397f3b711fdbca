/*
 * Deactivates an Image's object once its alpha is exactly zero, checking every frame from one
 * second after enabling.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaderUI : MonoBehaviour {

    public float timer;
    public Image myRenderer;

    void OnEnable() {
        timer = 0;
    }

    void Update () {
        timer += Time.deltaTime;

        if (timer >= 1) {
            if (myRenderer.color.a == 0) {
                timer = 0;
                gameObject.SetActive(false);
            }
        }
	}
}
