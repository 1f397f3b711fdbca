/*
 * Places a freshly created object by inspector case. For whichOne 1 to 4, Start reparents this
 * object under a scene object found by name. It then sets myGameObject's local position and scale,
 * plus its RectTransform or Canvas settings where that case needs them. Cases 5 and 6 only
 * position and scale, with no reparenting. Any other value does nothing.
 */
using UnityEngine;
using DG.Tweening;

public class SetPositionAfterInstantiation : MonoBehaviour
{
    public int whichOne;
    public Transform myParent;
    public GameObject myGameObject;
    public GameObject myGameObject2;

    void Start ()
    {
        if (whichOne == 1)
        {
            // Setting parent this way keeps the world position. The local values assigned after it
            // are what decide the final placement. If the named object is missing, Find returns
            // null and the .transform access throws.
            transform.parent = GameObject.Find("Canvas Holder").transform;
            // Moves it to the first place in its parent's sibling order.
            myGameObject.GetComponent<RectTransform>().SetAsFirstSibling();
            myGameObject.transform.localPosition = new Vector3(0, 0, 4.07f);
            myGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
            myGameObject.transform.localScale = new Vector3(0.004319654f, 0.004319654f, 0.004319654f);
            // Points the canvas at a scene camera found by name, since a created canvas has no
            // scene camera reference of its own.
            myGameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("UI Camera 2").GetComponent<Camera>();
        }

        if(whichOne == 2)
        {
            // Unity adds "(Clone)" to the names of instantiated objects, so this looks for the
            // instantiated copy of that canvas.
            transform.parent = GameObject.Find("CG Canvas(Clone)").transform;
            myGameObject.transform.localPosition = new Vector3(123.4f, 156.7f, -150.7956f);
            myGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        if(whichOne == 3)
        {
            transform.parent = GameObject.Find("Text Box Holder").transform;
            myGameObject.transform.localPosition = new Vector3(0, 0, -0.0998616f);
            myGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(-0.002197266f, -10.79996f, -0.0998616f);
            myGameObject.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
            myGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            // Case 3 is the only case that also rescales the second object.
            myGameObject2.transform.localScale = new Vector3(0.739f, 0.888f, 1.22f);
        }

        if(whichOne == 4)
        {
            transform.parent = GameObject.Find("Background").transform;
            myGameObject.transform.localPosition = new Vector3(0, 0, 0);
            myGameObject.transform.localScale = new Vector3(1.537012f, 1.537012f, 1.537012f);
        }

        if(whichOne == 5)
        {
            myGameObject.transform.localPosition = new Vector3(0, -1.1f, 7.81f);
            // Starts at zero scale and grows to full size over 1 second.
            myGameObject.transform.localScale = new Vector3(0, 0, 0);
            myGameObject.transform.DOScale(new Vector3(1 ,1 ,1), 1);
        }

        if(whichOne == 6)
        {
            myGameObject.transform.localPosition = new Vector3(0, -1.06f, 10.6f);
            myGameObject.transform.localScale = new Vector3(1 ,1 ,1);
        }
    }
}
