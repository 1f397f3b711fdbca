/*
 * Fades myImage's alpha to amount over time seconds, once, when the object starts.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FadeIn : MonoBehaviour {

    public Image myImage;
    public float amount;
    public float time;

    void Start() {
        myImage.DOFade(amount, time);
    }
}
