/*
 * Holds hinge, body, child and limit settings; it has no logic of its own.
 */
using UnityEngine;

[ExecuteInEditMode]

public class ConnectedBody : MonoBehaviour {
    public HingeJoint2D hinge;
    public Rigidbody2D hinge2;
    public Transform[] allChildren;
    public bool stopper;
    public JointAngleLimits2D limits;
    public int myKids;
}
