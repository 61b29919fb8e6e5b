/// <summary>
/// Holds the button actions of an in-game menu. Continue, restart and home each hide this window
/// first: restart reloads the active scene, and home loads Home asynchronously. The options action
/// opens the Options window on top without hiding this one.
/// </summary>
public class MenuWindow : Window
{
    public void Contineu()
    {
        EnableMainWindow(false);
    }

    public void Restart()
    {
        EnableMainWindow(false);
        ScenesController.LoadScene(ScenesController.GetActiveSceneName());
    }

    public void ToHome()
    {
        EnableMainWindow(false);
        ScenesController.LoadSceneAsync(Scenes.Home);
    }

    public void EnableOptions()
    {
        Options.Instance.EnableOptionsWindow(true);
    }

    public void EnableMainWindow(bool value)
    {
        gameObject.SetActive(value);
    }
}
