using UnityEngine;

/// <summary>
/// Kept across scenes, so it stays available for every later load.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    public void Initialize()
    {
        DontDestroyOnLoad(gameObject);
        LoaderController.Instance.LoadingScreenReady = true;
    }
}
