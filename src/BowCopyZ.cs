using UnityEngine;

public class BowCopyZ : MonoBehaviour
{
    public Transform myTransform;
    public Transform target;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Negates every Euler axis of target each frame, not only z.
        myTransform.eulerAngles = target.eulerAngles * -1;
    }
}
