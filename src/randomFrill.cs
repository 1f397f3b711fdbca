/*
 * At Start, gives this object's Rigidbody2D a random mass, drag and angular drag, each drawn
 * between its pair of values.
 */
using UnityEngine;

public class randomFrill : MonoBehaviour
{
    public float ranMass;
    public float ranMass2;
    public float ranDrag;
    public float ranDrag2;
    public float ranAngDrag;
    public float ranAngDrag2;
    // Start is called before the first frame update
    void Start()
    {
        Rigidbody2D rid = gameObject.GetComponent<Rigidbody2D>();
        rid.mass = Random.Range(ranMass, ranMass2);
        rid.drag = Random.Range(ranDrag, ranDrag2);
        rid.angularDrag = Random.Range(ranAngDrag, ranAngDrag2);
    }
}
