/*
 * Boots the game: Awake initializes the splash screen, game, profile, options, audio and loading
 * screen components, then Localizator. Every Ready property setter re-runs the Ready check, so
 * whichever setter completes the set of six true flags loads the title scene, whatever order the
 * flags arrive in.
 */
using UnityEngine;

public class LoaderController : MonoBehaviour
{
    static LoaderController instance;

    [SerializeField] SplashScreenController splashScreen;
    [SerializeField] bool splashScreenReady;

    [SerializeField] Game game;
    [SerializeField] bool gameReady;

    [SerializeField] Profile profile;
    [SerializeField] bool profileReady;

    [SerializeField] Options options;
    [SerializeField] bool optionsReady;

    [SerializeField] AudioController audio;
    [SerializeField] bool audioReady;

    [SerializeField] LoadingScreen loadingScreen;
    [SerializeField] bool loadingScreenReady;

    public static LoaderController Instance { get => instance; set => instance = value; }
    public bool SplashScreenReady
    {
        get => splashScreenReady;
        set
        {
            splashScreenReady = value;
            Ready();
        }
    }
    public bool GameReady
    {
        get => gameReady;
        set
        {
            gameReady = value;
            Ready();
        }
    }
    public bool ProfileReady
    {
        get => profileReady;
        set
        {
            profileReady = value;
            Ready();
        }
    }
    public bool OptionsReady
    {
        get => optionsReady;
        set
        {
            optionsReady = value;
            Ready();
        }
    }
    public bool AudioReady
    {
        get => audioReady;
        set
        {
            audioReady = value;
            Ready();
        }
    }
    public bool LoadingScreenReady
    {
        get => loadingScreenReady;
        set
        {
            loadingScreenReady = value;
            Ready();
        }
    }

    private void Awake()
    {
        // Instance is set before the Initialize calls below so it is available while they run.
        Instance = this;

        splashScreen.Initialize();
        game.Initialize();
        profile.Initialize();
        options.Initialize();
        audio.Initialize();
        loadingScreen.Initialize();

        Localizator.Initialize();
    }

    void Ready()
    {
        // If any flag is false, nothing happens; the check runs again on the next setter call.
        if (SplashScreenReady == true && GameReady == true && ProfileReady == true && OptionsReady == true && AudioReady == true && LoadingScreenReady == true)
        {
            ScenesController.LoadSceneAsync(Scenes.Title);
        }
    }
}
