/*
 * Turns the HingeJoint2D limits on this object on or off. When restoreValue is set, KillLimits
 * also snaps the world rotation back to its value at Start.
 */
using UnityEngine;

public class TurnOffLimits : MonoBehaviour
{
    public bool restoreValue;
    public Vector3 startRotation;
    // Start is called before the first frame update
    void Start()
    {
        startRotation = transform.eulerAngles;
    }


    void ActivateLimits()
    {

        HingeJoint2D hing = gameObject.GetComponent<HingeJoint2D>();
        hing.useLimits = true;

    }
    void KillLimits()
    {

        HingeJoint2D hing = gameObject.GetComponent<HingeJoint2D>();
        hing.useLimits = false;
        if (restoreValue) transform.eulerAngles = startRotation;


    }
}
