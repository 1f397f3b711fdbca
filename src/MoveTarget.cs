/*
 * Once turnOn sets moveTargetOn, each frame casts the pointer into 2D physics. A press on the
 * collider named Patter starts patting and swaps in the patted eyes and mouth. Patting ends when
 * the button is released or the pointer leaves Patter while held. While patting, the drag offset
 * from the press point steers the target, the upper body's position, scale and yaw, the head's yaw
 * and targetRotate. Otherwise all of them ease back to the rest pose Start records.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MoveTarget : MonoBehaviour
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
    }

    /// <summary>
    /// Update does nothing until this sets the flag, and this class never clears it.
    /// </summary>
    void turnOn()
    {
        moveTargetOn = true;
    }

   
    void Update()
    {
        if (moveTargetOn == true)
        {

            // A zero-direction ray returns the collider under the pointer, or a hit with a null
            // transform if there is none.
            hit2d = Physics2D.Raycast(thisCam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (Input.GetMouseButtonDown(0))
            {
                if (hit2d.transform != null && hit2d.transform.name == "Patter")
                {
                    patting = true;
                    startSpot = hit2d.point;
                    turnOnPatting();
                }
            }

            // This also runs on the press frame, so a press on Patter survives it. While held off
            // Patter, the face is reset every frame.
            if (Input.GetMouseButton(0))
            {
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

            if (patting == true)
            {
                // Each step rescales the same offset, so the gains compound: offset/20 for the
                // target, /150 for body position and /1500 for scale. For angles it is x/7.5
                // degrees for body yaw, /3.75 for head yaw and /7.5 for targetRotate. For example,
                // a drag of (15, 30) gives a target goal of (start.x + 0.75, start.y - 1.5).
                calculation = hit2d.point - startSpot;
                calculation = calculation / 20;

                // The -3 holds the target 3 units below rest even with no drag. Every step here is
                // per frame, not scaled by deltaTime.
                target.localPosition = Vector2.MoveTowards(target.localPosition, new Vector2(targetStart.x + calculation.x, (targetStart.y - 3) + calculation.y), 0.5f);

                calculation = calculation / 7.5f;
                // The -0.4 and -0.04 below add a fixed lean and stretch once patting starts. With
                // the example drag, offset y is 0.2, so the body's goal is start.x + 0.2.
                upperBody.localPosition = Vector3.MoveTowards(upperBody.localPosition, new Vector3(upperBodyStart.x - (calculation.y - 0.4f), upperBodyStart.y, upperBodyStart.z), 0.1f);

                calculation = calculation / 10;
                upperBody.localScale = Vector3.MoveTowards(upperBody.localScale, new Vector3(upperBodyScaleStart.x + (calculation.y - 0.04f), upperBodyScaleStart.y, upperBodyScaleStart.z), 0.005f);


                calculation = calculation * 200;
                // LerpAngle covers 20% of the shortest arc each frame, so crossing 0/360 never
                // spins the long way. The example body yaw goal is start - 2 degrees.
                easedAngle = Mathf.LerpAngle(upperBody.localEulerAngles.y, upperBodyRotationStart.y - calculation.x, 0.2f);

                upperBody.localEulerAngles = new Vector3(upperBodyRotationStart.x, easedAngle, upperBodyRotationStart.z);



                calculation = calculation * 2;
                easedAngle = Mathf.LerpAngle(head.localEulerAngles.y, headRotationStart.y - calculation.x, 0.2f);
                head.localEulerAngles = new Vector3(headRotationStart.x, easedAngle, headRotationStart.z);


                calculation = calculation * 0.5f;
                easedAngle = Mathf.LerpAngle(targetRotate.localEulerAngles.y, targetRotateStart.y - calculation.x, 0.2f);
                // Yaw and pitch are written separately, each keeping the other's latest value. The
                // pitch goal is start.x - (5 - y), so the example y of 4 gives 1 degree below
                // start.
                targetRotate.localEulerAngles = new Vector3(targetRotate.localEulerAngles.x, easedAngle, targetRotateStart.z);
                //targetRotate
                easedAngle = Mathf.LerpAngle(targetRotate.localEulerAngles.x, targetRotateStart.x - ((calculation.y * -1) + 5), 0.2f);
                targetRotate.localEulerAngles = new Vector3(easedAngle, targetRotate.localEulerAngles.y, targetRotateStart.z);
            }

            // Also runs on the frame patting ends, easing back more slowly: 0.16 and 0.04 units,
            // 0.01 scale, and 3% or 6% of each angle per frame.
            if (patting == false)
            {
                target.localPosition = Vector2.MoveTowards(target.localPosition, targetStart, 0.16f);
                upperBody.localPosition = Vector3.MoveTowards(upperBody.localPosition, upperBodyStart, 0.04f);

                easedAngle = Mathf.LerpAngle(upperBody.localEulerAngles.y, upperBodyRotationStart.y, 0.03f);
                upperBody.localEulerAngles = new Vector3(upperBodyRotationStart.x, easedAngle, upperBodyRotationStart.z);
                easedAngle = Mathf.LerpAngle(targetRotate.localEulerAngles.y, targetRotateStart.y, 0.06f);
                targetRotate.localEulerAngles = new Vector3(targetRotate.localEulerAngles.x, easedAngle, targetRotateStart.z);
                easedAngle = Mathf.LerpAngle(targetRotate.localEulerAngles.x, targetRotateStart.x, 0.06f);
                targetRotate.localEulerAngles = new Vector3(easedAngle, targetRotate.localEulerAngles.y, targetRotateStart.z);
                easedAngle = Mathf.LerpAngle(head.localEulerAngles.y, headRotationStart.y, 0.06f);
                head.localEulerAngles = new Vector3(headRotationStart.x, easedAngle, headRotationStart.z);
                upperBody.localScale = Vector3.MoveTowards(upperBody.localScale, upperBodyScaleStart, 0.01f);
            }
        }
    }

    /// <summary>
    /// turnOffPatting below is the exact inverse of this swap.
    /// </summary>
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
