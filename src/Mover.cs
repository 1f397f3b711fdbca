/*
 * On Awake, detaches this object to the scene root when nuller is set, otherwise reparents it
 * under target.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{

    public Transform target;
    public bool nuller;

    private void Awake()
    {
        if (nuller == true)
        {
            transform.parent = null;
        }
        else
        {
            transform.parent = target;
        }
    }
}
