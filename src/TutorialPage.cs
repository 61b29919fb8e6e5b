/*
 * Shows one step of a tutorial page at a time: every step is hidden, then the step at CurrentStep
 * is shown, and once the index passes the last step the page hides itself. Start shows the initial
 * step, NextStep advances by one, and Reset returns to the first step.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialPage : MonoBehaviour
{
    [SerializeField] private int pageLevel;
    [SerializeField] private List<TutorialStep> pageSteps;
    [SerializeField] private int currentStep;

    public int PageLevel { get { return pageLevel; } set { pageLevel = value; } }
    public List<TutorialStep> PageSteps { get { return pageSteps; } set { pageSteps = value; } }
    public int CurrentStep { get { return currentStep; } set { currentStep = value; } }

    void Start() { ActivateStep(); }

    public void NextStep()
    {
        CurrentStep ++;
        ActivateStep();
    }

    private void ActivateStep()
    {
        for(int i = 0; i < PageSteps.Count; i++) { PageSteps[i].gameObject.SetActive(false); }

        if(CurrentStep < PageSteps.Count) { PageSteps[CurrentStep].gameObject.SetActive(true); }
        else { gameObject.SetActive(false); }
    }

    public void Reset()
    {
        CurrentStep = 0;
        ActivateStep();
    }
}
