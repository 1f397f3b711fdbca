/*
 * Pops a sprite in by fading it, rotating it to rotateAmount and scaling it; after 2 s it fades
 * the sprite out over 1 s and destroys its parent, which takes this object with it.
 */
using UnityEngine;
using DG.Tweening;

public class Hashtags : MonoBehaviour {

    public Transform myTransform;
    public SpriteRenderer myRenderer;
    public float rotateAmount;

    void Start() {
        myRenderer.DOFade(1f, 0.4f).SetEase(Ease.OutQuad);
        myTransform.DOLocalRotate(new Vector3(0f, 0f, rotateAmount), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.OutQuad);
        myTransform.DOScale(new Vector3(0.1571429f, 0.1571429f, 0.1571429f), 0.5f).SetEase(Ease.OutQuad);
        Invoke("Killer", 2f);
    }

    void Killer() {
        myRenderer.DOFade(0f, 1f).SetEase(Ease.InQuad);
        // The 1.5 s delay outlasts the 1 s fade.
        Destroy(gameObject.transform.parent.gameObject, 1.5f);
    }
}
