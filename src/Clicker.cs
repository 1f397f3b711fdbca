using UnityEngine;

public class Clicker : MonoBehaviour
{
    public GameObject mainer;
    // Start is called before the first frame update
    void Start()
    {
        // Looked up by name each Start; renaming that object breaks clicks.
        mainer = GameObject.Find("Cameras Holder");
    }


   public void caller()
    {
        // SendMessage reaches every script on that object with a clicked method, and errors if
        // none has one.
        mainer.SendMessage("clicked");
    }
}
