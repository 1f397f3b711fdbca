/*
 * Each frame, even in edit mode, this object turns horizontally toward the camera and then flips
 * half a turn.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Billboard : MonoBehaviour
{
    public Transform myCamera;
    // Update is called once per frame
    void Update()
    {
        Vector3 v = new Vector3(myCamera.position.x, transform.position.y, myCamera.position.z);
        transform.LookAt(v);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 180, transform.eulerAngles.z);
    }
}
