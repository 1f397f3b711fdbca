/*
 * Each frame, sets me's x angle from how far bow has turned around z since Start, offset by me's
 * own starting x angle.
 */
using UnityEngine;

public class BowRotate : MonoBehaviour
{

    public Transform bow;
    public float bowStartRotation;
    public float bowRotation;

    public Transform me;
    public float myStartRotation;

    // Use this for initialization
    void Start()
    {
        bowStartRotation = bow.transform.eulerAngles.z;
        myStartRotation = me.transform.eulerAngles.x;
    }

    // Update is called once per frame
    void Update()
    {
        bowRotation = bow.transform.eulerAngles.z - bowStartRotation;
        // The starting x angle is subtracted: bow turned 30 with me starting at 10 gives an x
        // angle of 20.
        float temp = bowRotation - myStartRotation;
        me.transform.eulerAngles = new Vector3(temp, me.transform.eulerAngles.y, me.transform.eulerAngles.z);
    }
}
