using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes and remembers the one being left, so a scene can tell where the player came from.
/// </summary>
public static class ScenesController
{
    private static string lastActiveScene;

    public static string LastActiveScene { get { return lastActiveScene; } set { lastActiveScene = value; } }

    public static void LoadScene(string name)
    {
        LastActiveScene = GetActiveSceneName();
        SceneManager.LoadScene(name);
    }

    public static void LoadSceneAsync(string name)
    {
        LastActiveScene = GetActiveSceneName();
        SceneManager.LoadSceneAsync(name);
    }

    public static string GetActiveSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
}
