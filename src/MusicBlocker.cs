/*
 * Hides its own GameObject at Start when the saved flag for one of fourteen music entries is 0.
 * The inspector value whichOne picks the entry by number, and each branch reads the matching
 * "Music1" to "Music14" PlayerPrefs key.
 */
using UnityEngine;

public class MusicBlocker : MonoBehaviour
{
    /// <summary>
    /// Values 1 to 14 pick a key. Any other value matches no branch, so the object stays active.
    /// </summary>
    public int whichOne;

    /// <summary>
    /// Only one branch can match, because whichOne never changes inside Start. Deactivating the
    /// object here also stops this component from running any further.
    /// </summary>
    void Start()
    {
        if(whichOne == 1)
        {
            // PlayerPrefs.GetInt returns 0 for a key that was never saved, so an entry with no
            // saved flag is hidden too. The same holds for every branch below.
            if (PlayerPrefs.GetInt("Music1") == 0)
            {
                gameObject.SetActive(false);
            }
        }


        if (whichOne == 2)
        {
            if (PlayerPrefs.GetInt("Music2") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 3)
        {
            if (PlayerPrefs.GetInt("Music3") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 4)
        {
            if (PlayerPrefs.GetInt("Music4") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 5)
        {
            if (PlayerPrefs.GetInt("Music5") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 6)
        {
            if (PlayerPrefs.GetInt("Music6") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 7)
        {
            if (PlayerPrefs.GetInt("Music7") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 8)
        {
            if (PlayerPrefs.GetInt("Music8") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 9)
        {
            if (PlayerPrefs.GetInt("Music9") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 10)
        {
            if (PlayerPrefs.GetInt("Music10") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 11)
        {
            if (PlayerPrefs.GetInt("Music11") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 12)
        {
            if (PlayerPrefs.GetInt("Music12") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 13)
        {
            if (PlayerPrefs.GetInt("Music13") == 0)
            {
                gameObject.SetActive(false);
            }
        }

        if (whichOne == 14)
        {
            if (PlayerPrefs.GetInt("Music14") == 0)
            {
                gameObject.SetActive(false);
            }
        }

    }
}
