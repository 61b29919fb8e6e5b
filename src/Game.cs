/*
 * Holds game-wide settings in static fields. The instance Initialize copies counts from its
 * GameplaySettings, reads platform and language from a Game.xml file with a Resources fallback,
 * marks the loader ready, and keeps the object across scene loads. Losing application focus opens
 * a pause window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml;

public class Game : MonoBehaviour
{
    [Header("Platform Settings")]
    private static string platform = "windows";

    private static string language = "en";

    [Header("Gameplay Settings")]
    [SerializeField]
    private GameplaySettings currentGameplaySettings;

    private static int worldsCount;

    private static int levelsCount;

    private static int maximumStarsCount;

    private static int objectsCount;

    private static int comicsCount;

    [Header("Other")]
    private static bool anyWindowActive;

    private static GameObject pauseWindow;

    public static string Platform
    {
        get{ return platform; }
        set{ platform = value; }
    }

    public static string Language
    {
        get{ return language; }
        set{ language = value; }
    }

    public GameplaySettings CurrentGameplaySettings
    {
        get{ return currentGameplaySettings; }
        set{ currentGameplaySettings = value; }
    }

    public static int WorldsCount
    {
        get{ return worldsCount; }
        set{ worldsCount = value; }
    }

    public static int LevelsCount
    {
        get{ return levelsCount; }
        set{ levelsCount = value; }
    }

    public static int MaximumStarsCount
    {
        get{ return maximumStarsCount; }
        set{ maximumStarsCount = value; }
    }

    public static int ObjectsCount
    {
        get{ return objectsCount; }
        set{ objectsCount = value; }
    }

    public static int ComicsCount
    {
        get{ return comicsCount; }
        set{ comicsCount = value; }
    }

    public static bool AnyWindowActive
    {
        get{ return anyWindowActive; }
        set{ anyWindowActive = value; }
    }

    public static GameObject PauseWindow
    {
        get{ return pauseWindow; }
        set{ pauseWindow = value; }
    }

    public void Initialize()
    {
        Initialize(CurrentGameplaySettings);

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Runs with false when the application loses focus. The null check keeps repeated focus losses
    /// from stacking windows, and because Unity treats destroyed objects as null, a new window
    /// appears once the old one is destroyed.
    /// </summary>
    void OnApplicationFocus(bool value)
    {
        if(value == false)
        {
            if(PauseWindow == null)
            {
                PauseWindow = (GameObject)Instantiate(Resources.Load("Pause Window"));
            }
        }
    }

    public static void Initialize(GameplaySettings settings)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external references in the document, such as a DTD, are not fetched.
        xmlDoc.XmlResolver = null;

        // The path starts at the Resources folder under dataPath and moves to Data/Resources
        // beside it only when the first file is missing. If neither exists, Load throws and the
        // catch loads the Game TextAsset instead.
        string path = Application.dataPath + "/Resources/Game.xml";

        if(System.IO.File.Exists(Application.dataPath + "/Resources/Game.xml"))
        {
            path = Application.dataPath + "/Resources/Game.xml";
        }
        else if(System.IO.File.Exists(Application.dataPath + "/../Data/Resources/Game.xml"))
        {
            path = Application.dataPath + "/../Data/Resources/Game.xml";
        }
        
        try
        {
            xmlDoc.Load(path);
        }
        catch
        {
            TextAsset textDoc = (TextAsset)Resources.Load("Game");
            xmlDoc.LoadXml(textDoc.text);
        }

        // The first node must be the root element itself; a leading XML declaration or comment
        // would make this cast throw.
        XmlElement textRoot = (XmlElement)xmlDoc.FirstChild;

        Platform = textRoot.GetAttribute("platform");
        Language = textRoot.GetAttribute("language");

        WorldsCount = settings.WorldsCount;
        LevelsCount = settings.LevelsCount;
        MaximumStarsCount = settings.MaximumStarsCount;
        ObjectsCount = settings.ObjectsCount;
        ComicsCount = settings.ComicsCount;

        // Set last, so GameReady turns true only after every value above is filled.
        LoaderController.Instance.GameReady = true;
    }
}
