/*
 * Steps through a comic's frames in a window: Start shows the current frame and records the comic
 * through Profile, and NextFrame advances until the frames run out. Close then resets any tutorial
 * and destroys the main window.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Comics : Window
{
    [SerializeField]
    private int index;

    [SerializeField]
    private GameObject mainWindow;

    [SerializeField]
    private List<GameObject> frames;

    [SerializeField]
    private TMPro.TextMeshProUGUI comicsText;

    [SerializeField]
    private int currentFrame;

    public int Index
    {
        get{ return index; }
        set{ index = value; }
    }

    public GameObject MainWindow
    {
        get{ return mainWindow; }
        set{ mainWindow = value; }
    }

    public List<GameObject> Frames
    {
        get{ return frames; }
        set{ frames = value; }
    }

    public TMPro.TextMeshProUGUI ComicsText
    {
        get{ return comicsText; }
        set{ comicsText = value; }
    }

    public int CurrentFrame
    {
        get{ return currentFrame; }
        set{ currentFrame = value; }
    }

    private void Start()
    {
        EnableFrame(CurrentFrame);
        // Index is offset by one here, matching the Index - 1 that ComicsSettings.Enable passes to
        // GetComicsState.
        Profile.SaveComics(Index - 1, false);
    }

    public void NextFrame()
    {
        CurrentFrame++;
        if(CurrentFrame < Frames.Count)
        {
            EnableFrame(CurrentFrame);
        }
        else
        {
            Close();
        }
    }

    public void Close()
    {
        if(TutorialController.Instance != null)
        {
            TutorialController.Instance.Reset();
        }

        Destroy(MainWindow);
    }

    /// <summary>
    /// Frames are only switched on, never off, so earlier frames stay visible. The text key is
    /// built from Index and the 1-based step: Index 2 with frame 0 gives comics_2_step_1.
    /// </summary>
    private void EnableFrame(int value)
    {
        Frames[value].SetActive(true);
        ComicsText.text = Localizator.GetText("comics_" + Index + "_step_" + (value + 1));
    }
}
