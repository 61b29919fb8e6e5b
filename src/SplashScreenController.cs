/*
 * Initialize only reports to LoaderController that the splash screen is ready.
 */
using UnityEngine;

public class SplashScreenController : MonoBehaviour
{
    public void Initialize()
    {
        LoaderController.Instance.SplashScreenReady = true;
    }
}
