/*
 * Each frame stretches one local scale axis of myTransform in step with how far the target's local
 * yaw has turned since Start. The first true flag among x, y and z picks the axis.
 */
using UnityEngine;

public class ShoulderSquash : MonoBehaviour
{
    public Transform myTransform;
    public float amount;
    public Vector3 startScale;
    public Transform target;
    public Vector3 startTargetRotation;
    public float difference;
    public bool x;
    public bool y;
    public bool z;
    // Start is called before the first frame update
    void Start()
    {
        startScale = myTransform.localScale;
        startTargetRotation = target.localEulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        difference = target.localEulerAngles.y - startTargetRotation.y;

        // localEulerAngles runs from 0 to 360, so a large positive difference folds negative. With
        // start 10 and now 350, 340 becomes -20, and with amount 0.5 that is -1 on the scale.
        if (difference > 180)
        {
            difference = difference - 360;
        }
        difference = difference * 0.1f;
        difference = difference * amount;

        if(x) myTransform.localScale = new Vector3(startScale.x + difference, myTransform.localScale.y, myTransform.localScale.z);
        else if (y) myTransform.localScale = new Vector3(myTransform.localScale.x, startScale.y + difference, myTransform.localScale.z);
        else if (z) myTransform.localScale = new Vector3(myTransform.localScale.x, myTransform.localScale.y, startScale.z + difference);


    }
}
