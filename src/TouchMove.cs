using UnityEngine;

public class TouchMove : MonoBehaviour
{
    private RaycastHit2D hit2d;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the pointer onto the collider it hits; with no hit, point is zero and the object
        // jumps to the origin.
        hit2d = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        transform.position = new Vector3(hit2d.point.x, hit2d.point.y, 0);
    }
}
