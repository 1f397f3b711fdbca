/*
 * Plays a timed DOTween sequence on Lily and target, starting at Part0 rather than in Start: each
 * part schedules the next with Invoke, and Part4 ends it by swapping the old bow objects for the
 * new ones.
 */
using UnityEngine;
using DG.Tweening;

public class Intro : MonoBehaviour
{
    public Transform Lily;
    public Transform target;
    public GameObject[] limiters2;
    public GameObject oldBow1, oldBow2, newBow1, newBow2;
    // Use this for initialization
    void Start()
    {

    }

    void Part0()
    {
        Lily.DOMove(new Vector3(Lily.position.x, -127.7f, Lily.position.z), 1f).SetEase(Ease.InOutSine);
        target.DOLocalMove(new Vector3(0, -8f, 0), 1f).SetEase(Ease.InOutSine);

        // Part1 follows 3 seconds later, so there is a 2-second pause after these 1-second moves.
        Invoke("Part1", 3f);
    }

    void Part1()
    {
        foreach (GameObject w in limiters2){
            // BroadcastMessage calls ActivateLimits on every component of w and of its children.
            w.BroadcastMessage("ActivateLimits");
        }

        Lily.DOMove(new Vector3(Lily.position.x, 39.4f, Lily.position.z), .75f).SetEase(Ease.InOutSine);
        target.DOLocalMove(new Vector3(0, 2.3f, 0), .75f).SetEase(Ease.InOutSine);

        // Part2 waits exactly as long as these moves, so the next moves begin as these end.
        Invoke("Part2", 0.75f);
    }

    void Part2()
    {
        Lily.DOMove(new Vector3(Lily.position.x, 27.1f, Lily.position.z), .3f).SetEase(Ease.InOutSine);
        target.DOLocalMove(new Vector3(0, -3f, 0), .3f).SetEase(Ease.InOutSine);
        // SendMessage calls turnOffPatting on the components of target's own object only.
        target.SendMessage("turnOffPatting");

        Invoke("Part3", 0.3f);
    }

    void Part3()
    {
        target.SendMessage("turnOn");

        Invoke("Part4", .5f);
    }

    void Part4()
    {
        // The old bows are hidden before the new ones are shown.
        oldBow1.SetActive(false);
        oldBow2.SetActive(false);
        newBow1.SetActive(true);
        newBow2.SetActive(true);
    }
}
