/*
 * Pushes a Rigidbody2D back toward the rotation it had at Start with a fixed torque, torque times
 * factor, against the error. Inside about one degree of that rotation no torque is added.
 */
using UnityEngine;

public class TorqueScript : MonoBehaviour
{
    public Rigidbody2D myRigidbody;
    public float angle;
    public float torque;
    public float happyAngle;
    public float factor;
    // Start is called before the first frame update
    void Start()
    {
        myRigidbody = gameObject.GetComponent<Rigidbody2D>();
        happyAngle = myRigidbody.rotation % 360;
    }

    // Update is called once per frame
    void Update()
    {
        angle = myRigidbody.rotation % 360;

        if (angle < happyAngle + 1 && angle > happyAngle - 1)
        {
        }
        else if (angle > happyAngle)
        {
            myRigidbody.AddTorque(-torque * factor);
        }
        else
        {
            myRigidbody.AddTorque(torque * factor);
        }
    }
}
