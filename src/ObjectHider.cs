/*
 * Slides MainObject between ActivePosition and DisablePosition after a delay, as the mouse enters
 * or leaves this object's collider. Each mouse event stops all running coroutines first, so only
 * the newest slide runs and a quick exit cancels a pending show. The show slide is skipped while
 * Game.AnyWindowActive is set; the hide slide always runs. The public WithWaitTime methods start a
 * slide without stopping the coroutines already running.
 */
using UnityEngine;
using System.Collections;

public class ObjectHider : MonoBehaviour
{
    // ---------------------------------------------------------- Переменные

    [SerializeField]
    private GameObject mainObject;
    [SerializeField]
    private Vector3 activePosition;
    [SerializeField]
    private Vector3 disablePosition;
    [SerializeField]
    private float waitActiveTime = 0.25f;
    [SerializeField]
    private float waitDisableTime = 0.5f;

    // ---------------------------------------------------------- Свойства

    #region Свойства
    public GameObject MainObject
    {
        get { return mainObject; }
        set { mainObject = value; }
    }

    public Vector3 ActivePosition
    {
        get { return activePosition; }
        set { activePosition = value; }
    }

    public Vector3 DisablePosition
    {
        get { return disablePosition; }
        set { disablePosition = value; }
    }

    public float WaitActiveTime
    {
        get { return waitActiveTime; }
        set { waitActiveTime = value; }
    }

    public float WaitDisableTime
    {
        get { return waitDisableTime; }
        set { waitDisableTime = value; }
    }
    #endregion

    // ---------------------------------------------------------- Действия с мышкой

    private void OnMouseEnter()
    {
        StopAllCoroutines();
        StartCoroutine(Actived(WaitActiveTime));
    }

    private void OnMouseExit()
    {
        StopAllCoroutines();
        StartCoroutine(Disable(WaitDisableTime));
    }

    // ---------------------------------------------------------- Методы

    IEnumerator Actived(float waitTime = 0)
    {
        // The window flag is checked once, before the wait. A window that opens during the wait
        // does not stop the slide.
        if (!Game.AnyWindowActive)
        {
            yield return new WaitForSeconds(waitTime);
            while (MainObject.transform.localPosition != ActivePosition)
            {
                // The step is 10 local units per frame, whatever the frame time. For example, a
                // 95-unit gap closes in 10 frames, and the last step is 5.
                MainObject.transform.localPosition = Vector3.MoveTowards(MainObject.transform.localPosition, ActivePosition, 10);
                yield return null;
            }
        }
    }

    IEnumerator Disable(float waitTime = 0)
    {
        yield return new WaitForSeconds(waitTime);
        while (MainObject.transform.localPosition != DisablePosition)
        {
            MainObject.transform.localPosition = Vector3.MoveTowards(MainObject.transform.localPosition, DisablePosition, 10);
            yield return null;
        }
    }

    /// <summary>
    /// Unlike the mouse handlers, this does not call StopAllCoroutines, so the new slide runs
    /// alongside any slide already in progress.
    /// </summary>
    public void ActivedWithWaitTime(float value)
    {
        StartCoroutine(Actived(value));
    }

    public void DisableWithWaitTime(float value)
    {
        StartCoroutine(Disable(value));
    }
}
