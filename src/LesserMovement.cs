/*
 * Makes this object follow target's world movement at a reduced scale: each frame, target's x and
 * y movement since Start is scaled, optionally negated, and added to this object's starting local
 * position on the axes the flags pick. When waitForLateStart is set, following waits until
 * LateStarter is called.
 */
using UnityEngine;

public class LesserMovement : MonoBehaviour
{
    public Transform target;
    public Transform myTransform;
    public Vector3 startPosition;
    public Vector2 targetStartPosition;
    public Vector2 calculation;
    public float ratio = 0;

    public bool waitForLateStart;
    public bool lateStart;

    public bool differentXY;
    public float ratioY;
    public Vector3[] xxx;

    public bool xIsY, xIsZ;
    public Vector3[] xxxx;
    public bool negaX;
    public Vector3[] xxxxx;
    public bool yIsX, yIsZ;
    public bool negaY;

	// Use this for initialization
	void Start ()
    {
        myTransform = transform;
        // Only x and y of target's world position are kept, as the field is a Vector2.
        targetStartPosition = target.transform.position;
        startPosition = myTransform.localPosition;
        if(waitForLateStart == false)
        {
            lateStart = true;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (lateStart == true)
        {
            if (differentXY == false)
            {
                // Both axes use ratio unless differentXY is set, when y uses ratioY instead.
                calculation = new Vector2((target.position.x - targetStartPosition.x) * ratio, (target.position.y - targetStartPosition.y) * ratio);
            }
            else
            {
                calculation = new Vector2((target.position.x - targetStartPosition.x) * ratio, (target.position.y - targetStartPosition.y) * ratioY);
            }
            // Target moving 5 in x with ratio 2 gives 10, and dividing here leaves a 1-unit move.
            calculation /= 10;
            if (negaX == true)
            {
                calculation = new Vector2(calculation.x * -1, calculation.y);
            }
            if (negaY == true)
            {
                calculation = new Vector2(calculation.x, calculation.y * -1);
            }
            // With neither flag, the x result goes to x and the y result to y; otherwise the x
            // result goes only to y or z, and the y result is placed only if yIsX or yIsZ is set.
            if(xIsY == false && xIsZ == false)
            {
                myTransform.localPosition = new Vector3(startPosition.x + calculation.x, myTransform.localPosition.y, myTransform.localPosition.z);
                myTransform.localPosition = new Vector3(myTransform.localPosition.x, startPosition.y + calculation.y, myTransform.localPosition.z);
            }
            else if(xIsY == true)
            {
                myTransform.localPosition = new Vector3(myTransform.localPosition.x, startPosition.y + calculation.x, myTransform.localPosition.z);
            }
            else if(xIsZ == true)
            {
                myTransform.localPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, startPosition.z + calculation.x);
            } 

            // These run after the x mapping, so if both pick the same axis the y result wins.
            if(yIsX == true)
            {
                myTransform.localPosition = new Vector3(startPosition.x + calculation.y, myTransform.localPosition.y, myTransform.localPosition.z);
            }
            else if(yIsZ == true)
            {
                myTransform.localPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, startPosition.z + calculation.y);
            } 
        }

    }
    /// <summary>
    /// The baselines are still the ones from Start, so any target movement before this call shows
    /// up at once.
    /// </summary>
    void LateStarter()
    {
        lateStart = true;
    }
}
