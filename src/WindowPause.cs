/*
 * A Window that also pauses the audio track while shown and resumes it on disable or on Destroy.
 * It declares its own OnEnable, OnDisable and FixedUpdate, with the same AnyWindowActive handling
 * as Window.
 */
using UnityEngine;

public class WindowPause : Window
{
    private void OnEnable()
    {
        Game.AnyWindowActive = true;
        AudioController.PauseTrack();
    }

    private void OnDisable()
    {
        Game.AnyWindowActive = false;
        AudioController.ResumeTrack();
    }

    private void FixedUpdate()
    {
        Game.AnyWindowActive = true;
    }

    public new void Destroy()
    {
        AudioController.ResumeTrack();
        Destroy(gameObject);
    }
}
