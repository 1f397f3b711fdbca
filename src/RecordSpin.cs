/*
 * Spins myRecord about Z at 250 degrees per second while goer is true. killer stops every spinner
 * under the same parent before starting this one.
 */
using UnityEngine;

public class RecordSpin : MonoBehaviour
{
    public bool goer;
    public Transform myRecord;

	public void killer()
    {
        transform.parent.gameObject.BroadcastMessage("STOP");
        // This is set after the broadcast, because the broadcast also reaches this object's own
        // STOP.
        goer = true;
    }

    public void justkiller()
    {
        transform.parent.gameObject.BroadcastMessage("STOP");
    }
    void STOP()
    {
        goer = false;
    }

    void Update ()
    {
		if(goer)
        {
            myRecord.Rotate(new Vector3(0, 0, 250) * Time.deltaTime);
        }
	}
}
