/*
 * Flickers a flame: every 0.25 s, starting after 0.1 s, it mirrors the flame horizontally and
 * gives it a random height between 0.2 and 0.3.
 */
using UnityEngine;

public class FireBehavior : MonoBehaviour {

    void Start() {
        InvokeRepeating("FlameStuff", 0.1f, 0.25f);
    }

    void FlameStuff () {
        // The exact float comparison works because x is only ever set from these same literals;
        // any other starting x goes to the else branch.
        if (transform.localScale.x == -0.2411281f) {
            transform.localScale = new Vector3(0.2411281f, 0.2411281f, 0.2411281f);
        }

        else {
            transform.localScale = new Vector3(-0.2411281f, 0.2411281f, 0.2411281f);
        }

        float yScale = Random.Range(0.2f, 0.3f);
        transform.localScale = new Vector3(transform.localScale.x, yScale, transform.localScale.z);
    }
}
