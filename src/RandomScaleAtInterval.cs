/*
 * Flips the object's local scale at random on X and Y every timer seconds, which mirrors it while
 * keeping its size.
 */
using UnityEngine;

public class RandomScaleAtInterval : MonoBehaviour {

    public float timer;

	void Start ()
    {
        // The first call comes after timer seconds, then it repeats every timer seconds.
        InvokeRepeating("changeXY", timer, timer);
	}
	
	void changeXY()
    {
        // The integer Range excludes its upper bound, so this gives 0 or 1, and 0 becomes -1. Each
        // axis is mirrored with even odds.
        int rando = Random.Range(0, 2);

        if(rando == 0)
        {
            rando = -1;
        }

        if(rando == 1)
        {
            rando = 1;
        }

        int rando2 = Random.Range(0, 2);

        if (rando2 == 0)
        {
            rando2 = -1;
        }

        if (rando2 == 1)
        {
            rando2 = 1;
        }

        transform.localScale = new Vector3(rando,rando2,1);
    }
}
