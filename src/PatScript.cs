/*
 * Sets the static patting flag, shared by every instance, when the button is pressed on the
 * collider named Patter. Any frame with the button up, nothing hit, or another object under the
 * pointer clears it through endPat. hitName keeps the last pressed or held object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PatScript : MonoBehaviour
{
    private RaycastHit2D hit2d;
    public string hitName;
    public static bool patting;
    public Camera thisCam;

    // Update is called once per frame
    void Update()
    {




        hit2d = Physics2D.Raycast(thisCam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (Input.GetMouseButtonDown(0) && hit2d.transform != null)
        {
            
            hitName = hit2d.transform.gameObject.name;
            if (hitName == "Patter" && patting == false)
            {
                patting = true;
            }
        }

        if (Input.GetMouseButton(0) && patting && hit2d.transform != null && hit2d.transform.gameObject.name == "Patter") {

            hitName = hit2d.transform.gameObject.name;
        }
        else {
            endPat();
        }
       

        if(Input.GetMouseButtonUp(0))
        {
            if (patting)
            {
                endPat();
            }
        }

    }

    void endPat()
    {
        patting = false;
    }
}
