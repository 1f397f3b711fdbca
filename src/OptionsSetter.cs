/*
 * Holds inspector references to four option toggles. Awake is empty, so nothing is applied here.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsSetter : MonoBehaviour
{
    public Toggle camShakeToggle;
    public Toggle voiceBloopsToggle;
    public Toggle showBloodToggle;
    public Toggle camWobbleToggle;

    void Awake()
    {
    }
}
