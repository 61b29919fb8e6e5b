/*
 * Scrolls a page strip by sliding Page to StartPagePosition plus StepPagePosition times the page
 * index, and keeps the previous and next buttons in step with the current page. NextPage and
 * PreviousPage ignore input while MovingPage is true; otherwise they change CurrentPage and
 * animate through SetPage and MovePages. LastPage and ResetPage stop any slide and jump straight
 * to the last or the first page. MovePages sets and clears MovingPage itself, and OnEnable reads
 * the flag to decide whether to restart a slide.
 */
using System.Collections;
using UnityEngine;

public class PagesSwitcher : MonoBehaviour
{
    [SerializeField]
    private GameObject page;
    [SerializeField]
    private int currentPage;
    [SerializeField]
    private int maxPages;
    [SerializeField]
    private Vector3 startPagePosition;
    [SerializeField]
    private Vector3 stepPagePosition;
    [SerializeField]
    private float speed;
    [SerializeField]
    private bool movingPage;
    [SerializeField]
    private ButtonState nextPageButton;
    [SerializeField]
    private ButtonState previousPageButton;

    public GameObject Page
    {
        get { return page; }
        set { page = value; }
    }

    public int CurrentPage
    {
        get { return currentPage; }
        set
        {
            // Negative values become 0. There is no upper bound here, so NextPage caps the value
            // itself, and LastPage with MaxPages 0 gives -1, which this setter turns into 0.
            currentPage = value;
            if (currentPage < 0)
                currentPage = 0;
        }
    }

    public int MaxPages
    {
        get { return maxPages; }
        set
        {
            // The Inspector writes the serialized field directly, so values entered there skip
            // this clamp.
            maxPages = value;
            if (maxPages < 0)
                maxPages = 0;
        }
    }

    public Vector3 StartPagePosition
    {
        get { return startPagePosition; }
        set { startPagePosition = value; }
    }

    public Vector3 StepPagePosition
    {
        get { return stepPagePosition; }
        set { stepPagePosition = value; }
    }

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public bool MovingPage
    {
        get { return movingPage; }
        set { movingPage = value; }
    }

    public ButtonState NextPageButton
    {
        get { return nextPageButton; }
        set { nextPageButton = value; }
    }

    public ButtonState PreviousPageButton
    {
        get { return previousPageButton; }
        set { previousPageButton = value; }
    }

    /// <summary>
    /// Refreshes the button states for the current page whenever the switcher is shown, and resumes
    /// a slide that hiding it cut off.
    /// </summary>
    private void OnEnable()
    {
        if (MaxPages > 0)
        {
            if (CurrentPage == 0)
                PreviousPageButton.Disabled();
            else
                PreviousPageButton.Enabled();

            // With a single page, 0 is both the first and the last index, so both buttons end up
            // disabled.
            if (CurrentPage == MaxPages - 1)
                NextPageButton.Disabled();
            else
                NextPageButton.Enabled();
        }
        else
        {
            PreviousPageButton.Disabled();
            NextPageButton.Disabled();
        }

        if (MovingPage)
            StartCoroutine(MovePages(StartPagePosition + StepPagePosition * CurrentPage));
    }


    public void NextPage()
    {
        if (!MovingPage)
        {
            CurrentPage += 1;
            // Example with MaxPages 3: from page 2 the increment gives 3, which is capped back to
            // 2, so the slide targets the page already shown. With MaxPages 0 the cap gives -1,
            // which the setter raises to 0.
            if (CurrentPage > MaxPages - 1 && MaxPages >= 0)
                CurrentPage = MaxPages - 1;
            else if (MaxPages == 0)
                CurrentPage = 0;

            SetPage(CurrentPage);
        }
    }

    public void PreviousPage()
    {
        if (!MovingPage)
        {
            CurrentPage -= 1;
            if (CurrentPage < 0)
                CurrentPage = 0;

            SetPage(CurrentPage);
        }
    }

    public void LastPage()
    {
        // MovingPage is cleared by hand because the MovePages coroutine that StopAllCoroutines
        // halts never reaches its own reset.
        StopAllCoroutines();
        MovingPage = false;
        CurrentPage = MaxPages - 1;
        PreviousPageButton.Enabled();
        NextPageButton.Disabled();
        // Jumps to the last page without animation.
        Page.transform.localPosition = StartPagePosition + StepPagePosition * CurrentPage;
    }

    public void ResetPage()
    {
        StopAllCoroutines();
        MovingPage = false;
        CurrentPage = 0;
        PreviousPageButton.Disabled();
        NextPageButton.Enabled();
        // Jumps to the first page without animation.
        Page.transform.localPosition = StartPagePosition;
    }

    public void SetPage()
    {
        StartCoroutine(MovePages(StartPagePosition + StepPagePosition * CurrentPage));
        if (MaxPages > 0)
        {
            if (CurrentPage == 0)
                PreviousPageButton.Disabled();
            else
                PreviousPageButton.Enabled();

            if (CurrentPage == MaxPages - 1)
                NextPageButton.Disabled();
            else
                NextPageButton.Enabled();
        }
        else
        {
            PreviousPageButton.Disabled();
            NextPageButton.Disabled();
        }
    }

    /// <summary>
    /// The slide targets the page passed in, but the buttons are set from CurrentPage. Both callers
    /// pass CurrentPage, so the two agree there.
    /// </summary>
    public void SetPage(int page)
    {
        StartCoroutine(MovePages(StartPagePosition + StepPagePosition * page));
        if (MaxPages > 0)
        {
            if (CurrentPage == 0)
                PreviousPageButton.Disabled();
            else
                PreviousPageButton.Enabled();

            if (CurrentPage == MaxPages - 1)
                NextPageButton.Disabled();
            else
                NextPageButton.Enabled();
        }
        else
        {
            PreviousPageButton.Disabled();
            NextPageButton.Disabled();
        }
    }

    public IEnumerator MovePages(Vector3 finishPosition)
    {
        // MovingPage stays true until the target is reached. Deactivating the object stops the
        // coroutine with the flag still true, and OnEnable uses that to restart the slide.
        MovingPage = true;
        while (Page.transform.localPosition != finishPosition)
        {
            // Speed is a distance per frame, not per second. For example, an 800-unit step at
            // Speed 40 takes 20 frames.
            Page.transform.localPosition = Vector3.MoveTowards(Page.transform.localPosition, finishPosition, Speed);
            yield return null;
        }
        MovingPage = false;
    }
}
