/*
 * Provides developer shortcuts on numeric-keypad keys. They are active only when a file named
 * Cheats exists next to the game data; otherwise the object destroys itself in Awake and survives
 * no scene change. Each frame, Update checks the active scene. On Home the keys open levels, add
 * coins, open objects or delete the profile, and the scene is then reloaded so it shows the new
 * profile state. On Gameplay they pass the level, add coins or delete the profile. Holding F1
 * draws the configured help text.
 */
using System.IO;
using UnityEngine;

public class Cheats : MonoBehaviour
{
    [SerializeField]
    [TextArea(10, 4)]
    private string cheatsHelpText;
    [SerializeField]
    private GUIStyle textStyle;

    public string CheatsHelpText
    {
        get { return cheatsHelpText; }
        set { cheatsHelpText = value; }
    }

    public GUIStyle TextStyle
    {
        get { return textStyle; }
        set { textStyle = value; }
    }

    private void Awake()
    {
        // The check is Application.dataPath followed by "/Cheats". Only when that file exists is
        // the object kept alive across scene loads.
        if (File.Exists(Application.dataPath + "/Cheats"))
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Debug.Log("Step 1, path = " + Application.dataPath + "/Cheats");
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        // Because of the else-if chain, at most one Home key is handled per frame, and each is
        // followed by a reload of the scene.
        if (ScenesController.GetActiveSceneName() == Scenes.Home)
        {
            #region Home
            if (Input.GetKeyDown(KeyCode.Keypad0))
            {
                OpenTheLastOpenLevel();
                ScenesController.LoadScene(ScenesController.GetActiveSceneName());
            }
            else if (Input.GetKeyDown(KeyCode.Keypad1))
            {
                OpenAllLevels();
                ScenesController.LoadScene(ScenesController.GetActiveSceneName());
            }
            else if (Input.GetKeyDown(KeyCode.Keypad2))
            {
                AddMoney();
                ScenesController.LoadScene(ScenesController.GetActiveSceneName());
            }
            else if (Input.GetKeyDown(KeyCode.Keypad3))
            {
                AddAllObjects();
                ScenesController.LoadScene(ScenesController.GetActiveSceneName());
            }
            else if (Input.GetKeyDown(KeyCode.Keypad9))
            {
                DeleteCurrentProfile();
                ScenesController.LoadScene(Scenes.Title);
            }
            #endregion
        }
        else if (ScenesController.GetActiveSceneName() == Scenes.Gameplay)
        {
            #region Gameplay
            // Keypad0 is tested apart from the chain below, so it can fire in the same frame as
            // Keypad2 or Keypad9. None of these Gameplay actions reloads the scene, except
            // deleting the profile.
            if (Input.GetKeyDown(KeyCode.Keypad0))
            {
                PassCurrentLevel();
            }

            if (Input.GetKeyDown(KeyCode.Keypad2))
            {
                AddMoney();
            }
            else if (Input.GetKeyDown(KeyCode.Keypad9))
            {
                DeleteCurrentProfile();
                ScenesController.LoadScene(Scenes.Title);
            }
            #endregion
        }

    }

    /// <summary>
    /// Makes the highest open world and level the current ones, records that level through
    /// SaveLevel with true and 3, then opens the level after it.
    /// </summary>
    private void OpenTheLastOpenLevel()
    {
        Profile.CurrentWorld = Profile.GetMaxOpenWorld();
        Profile.CurrentLevel = Profile.GetMaxOpenLevel();
        Profile.SaveLevel(Profile.CurrentWorld, Profile.CurrentLevel, true, 3);
        Profile.OpenNextLevel();
    }

    private void OpenAllLevels()
    {
        Profile.OpenAllLevel();
    }

    /// <summary>
    /// Nothing happens when no GameplayController instance exists. Any exception from PassLevel is
    /// caught and dropped, so a failing pass gives no feedback.
    /// </summary>
    private void PassCurrentLevel()
    {
        if (GameplayController.Instance != null)
        {
            try
            {
                GameplayController.Instance.PassLevel();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Adds 50000 coins and saves straight away under the "all" key, so the coins are kept even
    /// without another save.
    /// </summary>
    private void AddMoney()
    {
        Profile.Coins += 50000;

        Profile.Save("all");
    }

    /// <summary>
    /// Opens each object that HomeController lists, using the object's own MyIndex. An exception
    /// ends the loop at that object and is dropped, and the objects opened before it stay open.
    /// </summary>
    private void AddAllObjects()
    {
        if (HomeController.Instance != null)
        {
            try
            {
                for (int i = 0; i < HomeController.Instance.Objects.Count; i++)
                {
                    HomeController.Instance.OpenObject(HomeController.Instance.Objects[i].MyIndex);
                }
            }
            catch
            {
            }
        }
    }

    private void DeleteCurrentProfile()
    {
        Profile.Instance.DeleteProfile();
    }

    /// <summary>
    /// OnGUI can run several times per frame. The label is drawn in a 400 by 500 box at 10,10, only
    /// while F1 is held.
    /// </summary>
    private void OnGUI()
    {
        if (Input.GetKey(KeyCode.F1))
            GUI.Label(new Rect(10, 10, 400, 500), CheatsHelpText, TextStyle);
    }
}
