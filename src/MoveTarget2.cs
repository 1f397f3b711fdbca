/*
 * Drives an upper body, head and targetRotate pose from how far the target's world position has
 * moved from startSpot, not from the pointer. startSpot is taken at Start and again at each press
 * on Patter. Once turnOn sets moveTargetOn, the pose update runs every frame whether or not
 * patting is on. Nothing here moves the target or eases back to rest. Patting only swaps the face
 * between its normal and patted eyes and mouth.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MoveTarget2 : MonoBehaviour
{
    private RaycastHit2D hit2d;
    public bool patting;
    public Vector2 startSpot;
    public Transform target;
    public Vector2 targetStart;
    public Vector2 calculation;
    public Transform targetRotate;
    public Vector3 targetRotateStart;
    public bool moveTargetOn;
    public Transform upperBody;
    public Vector3 upperBodyRotationStart;
    public Vector3 upperBodyScaleStart;
    public Vector3 upperBodyStart;
    public float easedAngle;
    public Transform head;
    public Vector3 headRotationStart;
    public GameObject normalEye1;
    public GameObject normalEye2;
    public GameObject pattedEye1;
    public GameObject pattedEye2;
    public GameObject normalMouth;
    public GameObject pattedMouth;
    public Camera thisCam;
   
    // Start is called before the first frame update
    void Start()
    {
        targetStart = target.localPosition;
        upperBodyRotationStart = upperBody.localEulerAngles;
        upperBodyScaleStart = upperBody.localScale;
        upperBodyStart = upperBody.localPosition;
        headRotationStart = head.localEulerAngles;
        targetRotateStart = targetRotate.localEulerAngles;
        // Taking the reference here makes the offset zero until the target moves. A press on
        // Patter re-zeroes it at the target's current spot.
        startSpot = new Vector2(target.position.x,target.position.y);
    }

    void turnOn()
    {
        moveTargetOn = true;
    }

   
    void Update()
    {
        if (moveTargetOn == true)
        {

            hit2d = Physics2D.Raycast(thisCam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (Input.GetMouseButtonDown(0))
            {
                if (hit2d.transform != null && hit2d.transform.name == "Patter")
                {
                    patting = true;
                    startSpot = new Vector2(target.position.x, target.position.y);
                    turnOnPatting();
                }
            }

            if (Input.GetMouseButton(0))
            {
                // While the button is held off Patter, this ends patting and resets the face each
                // frame. The pose chain below runs regardless.
                if (hit2d.transform == null || hit2d.transform.name != "Patter")
                {
                    patting = false;
                    turnOffPatting();
                }
               
            
            }

            if (Input.GetMouseButtonUp(0))
            {
                patting = false;
                turnOffPatting();
            }

            
                // Gains compound: offset/150 for body position and /1500 for scale. For angles it
                // is x/7.5 degrees for body yaw, /3.75 for head and /7.5 for targetRotate. A
                // target 3 units right of startSpot gives 0.4 degrees of body yaw, 0.8 of head yaw
                // and 0.4 for targetRotate.
                calculation = new Vector2(target.position.x, target.position.y) - startSpot;
                print(calculation);
                calculation = calculation / 20;

           


                calculation = calculation / 7.5f;
                // There is no fixed lean here, so a zero offset leaves the body at its start
                // position and scale.
                upperBody.localPosition = Vector3.MoveTowards(upperBody.localPosition, new Vector3(upperBodyStart.x - (calculation.y), upperBodyStart.y, upperBodyStart.z), 0.1f);

                calculation = calculation / 10;
                upperBody.localScale = Vector3.MoveTowards(upperBody.localScale, new Vector3(upperBodyScaleStart.x + (calculation.y), upperBodyScaleStart.y, upperBodyScaleStart.z), 0.005f);


                calculation = calculation * 200;
                easedAngle = Mathf.LerpAngle(upperBody.localEulerAngles.y, upperBodyRotationStart.y - calculation.x, 0.2f);

                upperBody.localEulerAngles = new Vector3(upperBodyRotationStart.x, easedAngle, upperBodyRotationStart.z);



                calculation = calculation * 2;
                easedAngle = Mathf.LerpAngle(head.localEulerAngles.y, headRotationStart.y - calculation.x, 0.2f);
                head.localEulerAngles = new Vector3(headRotationStart.x, easedAngle, headRotationStart.z);


                // The pitch goal is start.x - (5 - y), so with no vertical offset the pitch still
                // settles 5 degrees below start.x.
                calculation = calculation * 0.5f;
                easedAngle = Mathf.LerpAngle(targetRotate.localEulerAngles.y, targetRotateStart.y - calculation.x, 0.2f);
                targetRotate.localEulerAngles = new Vector3(targetRotate.localEulerAngles.x, easedAngle, targetRotateStart.z);
                //targetRotate
                easedAngle = Mathf.LerpAngle(targetRotate.localEulerAngles.x, targetRotateStart.x - ((calculation.y * -1) + 5), 0.2f);
                targetRotate.localEulerAngles = new Vector3(easedAngle, targetRotate.localEulerAngles.y, targetRotateStart.z);
            
           
        }
    }

    void turnOnPatting()
    {
        normalEye1.SetActive(false);
        normalEye2.SetActive(false);
        normalMouth.SetActive(false);
        pattedEye1.SetActive(true);
        pattedEye2.SetActive(true);
        pattedMouth.SetActive(true);
    }
    void turnOffPatting()
    {
        normalEye1.SetActive(true);
        normalEye2.SetActive(true);
        normalMouth.SetActive(true);
        pattedEye1.SetActive(false);
        pattedEye2.SetActive(false);
        pattedMouth.SetActive(false);
    }
}
