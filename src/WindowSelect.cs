/*
 * Scales this object to 1.1 when the mouse enters and back to 1 when it leaves. Pulsate is an
 * endless coroutine that grows and shrinks between those two sizes by 0.025 per frame.
 */
using System.Collections;
using UnityEngine;

public class WindowSelect : MonoBehaviour
{
    public void OnMouseEnter()
    {
        StartCoroutine(Scale());
    }

    public void OnMouseExit()
    {
        StartCoroutine(Normalize());
    }

    public IEnumerator Scale()
    {
        // The loop has no yield inside, so the whole change happens in the frame the coroutine
        // starts. The gap from 1 to 1.1 is about 0.173 as a vector, which takes 18 steps of 0.01.
        while (gameObject.transform.localScale != new Vector3(1.1f, 1.1f, 1.1f))
        {
            gameObject.transform.localScale = Vector3.MoveTowards(gameObject.transform.localScale, new Vector3(1.1f, 1.1f, 1.1f), 0.01f);
        }
        yield return null;
    }

    public IEnumerator Normalize()
    {
        while (gameObject.transform.localScale != new Vector3(1, 1, 1))
        {
            // Steps of 0.1 close the 0.173 gap in 2 iterations, also within one frame.
            gameObject.transform.localScale = Vector3.MoveTowards(gameObject.transform.localScale, new Vector3(1, 1, 1), 0.1f);
        }
        yield return null;
    }

    public IEnumerator Pulsate()
    {
        // temp holds the direction: true while growing toward 1.1, false while shrinking toward 1.
        // It flips on the frame a target is reached, and that frame makes no move. A full grow
        // from 1 takes 7 steps, since 0.173 / 0.025 is about 6.9.
        bool temp = true;
        while (true)
        {
            if (temp)
            {
                if (gameObject.transform.localScale != new Vector3(1.1f, 1.1f, 1.1f))
                {
                    gameObject.transform.localScale = Vector3.MoveTowards(gameObject.transform.localScale, new Vector3(1.1f, 1.1f, 1.1f), 0.025f);
                }
                else
                {
                    temp = false;
                }
            }
            else
            {
                if (gameObject.transform.localScale != new Vector3(1, 1, 1))
                {
                    gameObject.transform.localScale = Vector3.MoveTowards(gameObject.transform.localScale, new Vector3(1, 1, 1), 0.025f);
                }
                else
                {
                    temp = true;

                }
            }
            yield return null;
        }
    }
}
