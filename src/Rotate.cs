using UnityEngine;

public class Rotate : MonoBehaviour
{
    public Vector3 amount;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // amount is in degrees per second on each axis.
        transform.Rotate(amount * Time.deltaTime);
    }
}
