/*
 * Each frame, shifts this object's local position in proportion to how far target has turned since
 * Start: the local y turn moves it along the axis picked by x, y or z, and the local x turn along
 * the axis picked by upX, upY or upZ. Only the first set flag in each group is used.
 */
using UnityEngine;

public class LeftRightTurn : MonoBehaviour
{
    public Transform myTransform;
    public float amount;
    public float amountUpDown;
    public Vector3 startPosition;
    public Transform target;
    public Vector3 startTargetRotation;
    public float difference = 0;
    public bool x, y, z;
    public bool upX, upY, upZ;

    // Use this for initialization
    void Start () {

        startPosition = myTransform.localPosition;
        startTargetRotation = target.localEulerAngles;
    }
	
	// Update is called once per frame
	void Update ()
    {

        // Wrapping into -180 to 180 makes a turn from 350 to 10 read as +20 rather than -340.
        difference = target.localEulerAngles.y - startTargetRotation.y;

        if(difference > 180)
        {
            difference -= 360;
        }
        else if(difference < -180)
        {
            difference += 360;
        }

        // The offset is a tenth of the turn times amount: a 20-degree turn with amount 2 moves 4
        // units.
        difference *= .1f;
        difference *= amount;

        // The offset is added to the start value, not the current one, so it does not build up
        // across frames.
        if(x == true)
        {
            myTransform.localPosition = new Vector3(startPosition.x + difference, myTransform.localPosition.y, myTransform.localPosition.z);
        } 
        else if(y == true)
        {
            myTransform.localPosition = new Vector3(myTransform.localPosition.x, startPosition.y + difference, myTransform.localPosition.z);
        }
        else if(z == true)
        {
            myTransform.localPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, startPosition.z + difference);
        } 



        // difference is reused for the x-axis pass; the y-turn result has already been applied.
        difference = target.localEulerAngles.x - startTargetRotation.x;

        if (difference > 180)
        {
            difference -= 360;
        }
        else if (difference < -180)
        {
            difference += 360;
        }

        difference *= .1f;
        difference *= amountUpDown;

        // If both groups pick the same axis, this pass overwrites the first one on that axis.
        if (upX == true)
        {
            myTransform.localPosition = new Vector3(startPosition.x + difference, myTransform.localPosition.y, myTransform.localPosition.z);
        }
        else if (upY == true)
        {
            myTransform.localPosition = new Vector3(myTransform.localPosition.x, startPosition.y + difference, myTransform.localPosition.z);
        }
        else if (upZ == true)
        {
            myTransform.localPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, startPosition.z + difference);
        }
    }
}
