using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TutorialController : MonoBehaviour
{
    private static TutorialController instance;

    [SerializeField] private List<TutorialPage> pages;
    [SerializeField] private TutorialPage currentPage;

    public static TutorialController Instance { get { return instance; } set { instance = value; } }

    public List<TutorialPage> Pages { get { return pages; } set { pages = value; } }
    public TutorialPage CurrentPage { get { return currentPage; } set { currentPage = value; } }

    /// <summary>
    /// In world 1, a page whose PageLevel equals the current level is shown and ends the search. A
    /// level-0 page is shown while TutorialEnable is true. It then clears the flag, saves and also
    /// ends the search, so one page at a time is active.
    /// </summary>
    private void Awake() 
    {
        Instance = this;

        for(int i = 0; i < Pages.Count; i++)
        {
            if(Pages[i].PageLevel == Profile.CurrentLevel && Profile.CurrentWorld == 1) 
            {
                Pages[i].gameObject.SetActive(true); 
                CurrentPage = Pages[i];
                break;       
            }
            else if (Pages[i].PageLevel == 0 && Profile.TutorialEnable)
            {
                Pages[i].gameObject.SetActive(true);
                CurrentPage = Pages[i];
                Profile.TutorialEnable = false;
                Profile.Save("parameters");
                break;
            }
        }        
    }

    public void Reset()
    {
        if(CurrentPage != null) { CurrentPage.Reset(); }
    }

    /// <summary>
    /// Any null along the chain is caught and returns false.
    /// </summary>
    public bool TutorialIsActive()
    {
        try { return (Instance.CurrentPage.CurrentStep < Instance.CurrentPage.PageSteps.Count); }
        catch { return false; }
    }

    /// <summary>
    /// Puts the step past the last one. NextStep then hides every step and deactivates the page.
    /// </summary>
    public void Skip()
    {
        CurrentPage.CurrentStep = CurrentPage.PageSteps.Count;
        CurrentPage.NextStep();
    }
}
