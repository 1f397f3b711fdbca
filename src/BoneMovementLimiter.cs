/*
 * Each frame, holds this object's world x within minMax of its x at Start, leaving y and z free;
 * minMax 0 pins x in place.
 */
using UnityEngine;

public class BoneMovementLimiter : MonoBehaviour
{
    public Transform myTransform;
    public Vector3 startPosition;
    public float minMax = 0;

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        // Start x 10 with minMax 2 allows 8 to 12, so x 13 is set back to 12.
        startPosition = myTransform.position;
    }

    // Update is called once per frame
    void Update()
    {

        if(myTransform.position.x < startPosition.x - minMax)
        {
            myTransform.position = new Vector3(startPosition.x - minMax, myTransform.position.y, myTransform.position.z);
        }
        else if(myTransform.position.x > startPosition.x + minMax)
        {
            myTransform.position = new Vector3(startPosition.x + minMax, myTransform.position.y, myTransform.position.z);
        }

    }
}
