/*
 * Slides two bushes and a tree on each side along local X with DOTween. StartUp eases them in to
 * mirrored positions. GoAway eases them out to plus or minus 3 and destroys the object a second
 * later through Offer. StartUpInstant snaps them in with 0.01 second tweens, and GoAwayInstant
 * destroys the object at once.
 */
using UnityEngine;
using DG.Tweening;

public class Bushes : MonoBehaviour
{
    public Transform bushLeft1;
    public Transform bushLeft2;
    public Transform treeLeft;

    public Transform bushRight1;
    public Transform bushRight2;
    public Transform treeRight;



    void StartUp()
    {
        // Durations grow from tree to inner bush (0.6, 0.7, 0.8 seconds), so the pieces arrive
        // staggered.
        treeRight.DOLocalMoveX(1.4f, 0.6f).SetEase(Ease.OutSine);
        bushRight2.DOLocalMoveX(1.131f, 0.7f).SetEase(Ease.OutSine);
        bushRight1.DOLocalMoveX(0.523f, 0.8f).SetEase(Ease.OutSine);

        treeLeft.DOLocalMoveX(-1.4f, 0.6f).SetEase(Ease.OutSine);
        bushLeft2.DOLocalMoveX(-1.131f, 0.7f).SetEase(Ease.OutSine);
        bushLeft1.DOLocalMoveX(-0.523f, 0.8f).SetEase(Ease.OutSine);
    }

    void GoAway()
    {
        treeRight.DOLocalMoveX(3f, 0.6f).SetEase(Ease.OutSine);
        bushRight2.DOLocalMoveX(3f, 0.7f).SetEase(Ease.OutSine);
        bushRight1.DOLocalMoveX(3f, 0.8f).SetEase(Ease.OutSine);

        treeLeft.DOLocalMoveX(-3f, 0.6f).SetEase(Ease.OutSine);
        bushLeft2.DOLocalMoveX(-3f, 0.7f).SetEase(Ease.OutSine);
        bushLeft1.DOLocalMoveX(-3f, 0.8f).SetEase(Ease.OutSine);

        // Invoke finds the method by its string name, so renaming Offer breaks this. The one
        // second delay outlasts the longest 0.8 second tween.
        Invoke("Offer",1);
    }

    void StartUpInstant()
    {
        treeRight.DOLocalMoveX(1.4f, 0.01f).SetEase(Ease.OutSine);
        bushRight2.DOLocalMoveX(1.131f, 0.01f).SetEase(Ease.OutSine);
        bushRight1.DOLocalMoveX(0.523f, 0.01f).SetEase(Ease.OutSine);

        treeLeft.DOLocalMoveX(-1.4f, 0.01f).SetEase(Ease.OutSine);
        bushLeft2.DOLocalMoveX(-1.131f, 0.01f).SetEase(Ease.OutSine);
        bushLeft1.DOLocalMoveX(-0.523f, 0.01f).SetEase(Ease.OutSine);
    }

    void GoAwayInstant()
    {
        Destroy(gameObject);
    }

    void Offer()
    {
        Destroy(gameObject);
    }

}
