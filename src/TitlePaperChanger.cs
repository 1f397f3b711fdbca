/*
 * Randomly re-flips the paper sprite on both axes each time a countdown reaches zero.
 */
using UnityEngine;
using DG.Tweening;
public class TitlePaperChanger : MonoBehaviour
{
    public SpriteRenderer paper;
    /// <summary>
    /// Seconds until the next flip; its Inspector value sets the first delay.
    /// </summary>
    public float timer;
    public float timerr;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            // The integer Range excludes its upper bound, so each chooser is 1 or 2, giving each
            // axis an even chance.
            int randomChooser = Random.Range(1, 3);
            int randomChooser2 = Random.Range(1, 3);
            if (randomChooser == 1)
            {
                paper.flipX = true;
            }
            if (randomChooser == 2)
            {
                paper.flipX = false;
            }
            if (randomChooser2 == 1)
            {
                paper.flipY = true;
            }
            if (randomChooser2 == 2)
            {
                paper.flipY = false;
            }
            // Resets to the full interval rather than carrying over this frame's overshoot.
            timer = timerr;
        }
    }
}
