/*
 * Keeps the player's music and sound volume, fullscreen, custom cursor, difficulty and
 * cell-texture choice in a singleton that survives scene loads, and keeps them in step with the
 * options UI controls. Initialize fills both the controls and the backing properties from the
 * saved profile's options array (index 0 music, 1 sound, 2 fullscreen, 3 cursor, 4 difficulty, 5
 * texture) or from defaults, then tells the loader that options are ready. UI callbacks write each
 * change into a property and then refresh audio or play a click. The two difficulty toggles are
 * kept opposite to each other. Closing the options window saves through Profile, and while the
 * window is open FixedUpdate keeps the fullscreen toggle matched to the real screen state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Options : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at whichever Options object woke most recently.
    /// </summary>
    public static Options Instance { get { return instance; } set { instance = value; } }
    private static Options instance;

    public GameObject OptionsWindow { get { return optionsWindow; } set { optionsWindow = value; } }
    [SerializeField]
    private GameObject optionsWindow;

    public GameObject AuthorsWindow { get { return authorsWindow; } set { authorsWindow = value; } }
    [SerializeField]
    private GameObject authorsWindow;

    public GameObject DifficultyWindow { get { return difficultyWindow; } set { difficultyWindow = value; } }
    [SerializeField]
    private GameObject difficultyWindow;

    public float MusicVolume { get { return musicVolume; } set { musicVolume = value; } }
    [SerializeField]
    private float musicVolume;

    public float SoundVolume { get { return soundVolume; } set { soundVolume = value; } }
    [SerializeField]
    private float soundVolume;

    /// <summary>
    /// Assigning this also writes Screen.fullScreen, so it changes the actual window mode, not just
    /// the stored flag.
    /// </summary>
    public bool EnableFullScreen
    {
        get { return enableFullScreen; }
        set
        {
            enableFullScreen = value;
            Screen.fullScreen = value;
        }
    }
    [SerializeField]
    private bool enableFullScreen;

    /// <summary>
    /// True loads the "Cursor" texture from Resources as a software cursor with its hotspot at the
    /// top-left corner; false restores the system cursor.
    /// </summary>
    public bool EnableGameCursor
    {
        get { return enableGameCursor; }
        set
        {
            enableGameCursor = value;
            if (value)
                Cursor.SetCursor((Texture2D)Resources.Load("Cursor"), Vector2.zero, CursorMode.ForceSoftware);
            else
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }
    [SerializeField]
    private bool enableGameCursor;

    public Difficulty DifficultyMode { get { return difficultyMode; } set { difficultyMode = value; } }
    [SerializeField]
    private Difficulty difficultyMode;

    public Slider MusicSlider { get { return musicSlider; } set { musicSlider = value; } }
    [SerializeField]
    private Slider musicSlider;

    public Slider SoundSlider { get { return soundSlider; } set { soundSlider = value; } }
    [SerializeField]
    private Slider soundSlider;

    public Toggle FullScreenToggle { get { return fullScreenToggle; } set { fullScreenToggle = value; } }
    [SerializeField]
    private Toggle fullScreenToggle;

    public Toggle GameCursorToggle { get { return gameCursorToggle; } set { gameCursorToggle = value; } }
    [SerializeField]
    private Toggle gameCursorToggle;

    public Toggle CasualModeToggle { get { return casualModeToggle; } set { casualModeToggle = value; } }
    [SerializeField]
    private Toggle casualModeToggle;

    public Toggle AdvancedModeToggle { get { return advancedModeToggle; } set { advancedModeToggle = value; } }
    [SerializeField]
    private Toggle advancedModeToggle;

    public TextMeshProUGUI DifficultyDiscriptionText { get { return difficultyDiscriptionText; } set { difficultyDiscriptionText = value; } }
    [SerializeField]
    private TextMeshProUGUI difficultyDiscriptionText;

    /// <summary>
    /// Index into CellTexturesCheckmarks; SelectTexure needs it to be within that list's range.
    /// </summary>
    public int TextureSelect { get { return textureSelect; } set { textureSelect = value; } }
    [SerializeField]
    private int textureSelect;

    public List<GameObject> CellTexturesCheckmarks { get { return cellTexturesCheckmarks; } set { cellTexturesCheckmarks = value; } }
    [SerializeField]
    private List<GameObject> cellTexturesCheckmarks;

    void Awake()
    {
        Instance = this;
        // Keeps the object alive across scene loads, so Instance stays usable after the first
        // scene.
        DontDestroyOnLoad(gameObject);
    }

    public void Initialize()
    {
        // With no profile, the else branch applies defaults instead of reading options.
        if (Profile.HasProfiles())
        {
            var options = Profile.GetOptions();

            // Volumes are converted to text and then parsed with float.Parse, so the stored
            // element only needs a numeric string form. Elements 2 to 5 are cast directly and must
            // already be boxed as those exact types, or the cast throws.
            MusicSlider.value = (float.Parse(options[0].ToString()));
            SoundSlider.value = (float.Parse(options[1].ToString()));
            FullScreenToggle.isOn = (bool)options[2];
            GameCursorToggle.isOn = (bool)options[3];
            MusicVolume = (float.Parse(options[0].ToString()));
            SoundVolume = (float.Parse(options[1].ToString()));
            EnableFullScreen = (bool)options[2];
            EnableGameCursor = (bool)options[3];
            DifficultyMode = (Difficulty)options[4];
            // SelectTexure also plays a click and updates gameplay cells if a GameplayController
            // exists.
            SelectTexure((int)options[5]);

            // Sets the toggles to match the stored mode. Any other stored value is normalised to
            // None with both toggles off.
            switch (DifficultyMode)
            {
                case Difficulty.Casual:
                    CasualModeToggle.isOn = true;
                    AdvancedModeToggle.isOn = false;
                    break;
                case Difficulty.Advenced:
                    CasualModeToggle.isOn = false;
                    AdvancedModeToggle.isOn = true;
                    break;
                default:
                    CasualModeToggle.isOn = false;
                    AdvancedModeToggle.isOn = false;
                    DifficultyMode = Difficulty.None;
                    break;
            }
        }
        else
        {
            // Defaults are half volume for both channels, fullscreen on, game cursor on, no
            // difficulty and texture 0.
            MusicSlider.value = (0.5f);
            SoundSlider.value = (0.5f);
            FullScreenToggle.isOn = true;
            GameCursorToggle.isOn = true;
            MusicVolume = 0.5f;
            SoundVolume = 0.5f;
            EnableFullScreen = true;
            EnableGameCursor = true;
            DifficultyMode = Difficulty.None;
            SelectTexure(0);

            // DifficultyMode was just set to None, so only the default branch runs here.
            switch (DifficultyMode)
            {
                case Difficulty.Casual:
                    CasualModeToggle.isOn = true;
                    AdvancedModeToggle.isOn = false;
                    break;
                case Difficulty.Advenced:
                    CasualModeToggle.isOn = false;
                    AdvancedModeToggle.isOn = true;
                    break;
                default:
                    CasualModeToggle.isOn = false;
                    AdvancedModeToggle.isOn = false;
                    DifficultyMode = Difficulty.None;
                    break;
            }
        }
        // Reached on both the profile and default paths, so the loader is always signalled once
        // Initialize finishes without throwing.
        LoaderController.Instance.OptionsReady = true;
    }

    /// <summary>
    /// Reloads the saved options, but takes fullscreen from the current Screen state instead of
    /// options[2]. Unlike Initialize, it does not check Profile.HasProfiles first.
    /// </summary>
    public void Reset()
    {
        var options = Profile.GetOptions();

        MusicSlider.value = (float.Parse(options[0].ToString()));
        SoundSlider.value = (float.Parse(options[1].ToString()));
        FullScreenToggle.isOn = (Screen.fullScreen);
        GameCursorToggle.isOn = (bool)options[3];
        MusicVolume = (float.Parse(options[0].ToString()));
        SoundVolume = (float.Parse(options[1].ToString()));
        EnableFullScreen = (Screen.fullScreen);
        EnableGameCursor = (bool)options[3];
        DifficultyMode = (Difficulty)options[4];
        SelectTexure((int)options[5]);

        switch (DifficultyMode)
        {
            case Difficulty.Casual:
                CasualModeToggle.isOn = true;
                AdvancedModeToggle.isOn = false;
                break;
            case Difficulty.Advenced:
                CasualModeToggle.isOn = false;
                AdvancedModeToggle.isOn = true;
                break;
            default:
                CasualModeToggle.isOn = false;
                AdvancedModeToggle.isOn = false;
                DifficultyMode = Difficulty.None;
                break;
        }
    }

    /// <summary>
    /// Refreshing right away lets the new volume be heard while the slider is still being dragged.
    /// </summary>
    public void MusicValueChange(float value)
    {
        MusicVolume = value;
        AudioController.Refresh();
    }

    public void SoundValueChange(float value)
    {
        SoundVolume = value;
        AudioController.Refresh();
    }

    public void FullScreenValueChange(bool value)
    {
        EnableFullScreen = value;
        AudioController.PlaySound(AudioKey.Click);
    }

    public void GameCursorValueChange(bool value)
    {
        EnableGameCursor = value;
        AudioController.PlaySound(AudioKey.Click);
    }

    /// <summary>
    /// Turning Casual on sets the mode, shows its description and, during gameplay, has the numbers
    /// checked again. Advanced is always set to the opposite value, so turning Casual off turns
    /// Advanced on.
    /// </summary>
    public void CasualModeValueChange(bool value)
    {
        if (value)
        {
            DifficultyMode = Difficulty.Casual;
            DifficultyDiscriptionText.text = Localizator.GetText("options_casual_discription_txt");
            if (GameplayController.Instance != null)
                GameplayController.Instance.CheckNumbers();
        }
        AdvancedModeToggle.isOn = !value;
    }

    /// <summary>
    /// Mirror of CasualModeValueChange: turning Advanced on sets its mode and description, and
    /// Casual is set to the opposite value.
    /// </summary>
    public void AdvancedModeValueChange(bool value)
    {
        if (value)
        {
            DifficultyMode = Difficulty.Advenced;
            DifficultyDiscriptionText.text = Localizator.GetText("options_advanced_discription_txt");
            if (GameplayController.Instance != null)
                GameplayController.Instance.CheckNumbers();
        }
        CasualModeToggle.isOn = !value;
    }

    /// <summary>
    /// Hides every checkmark, then shows only the chosen one. For example, value 2 with four
    /// checkmarks leaves only index 2 active. An index outside the list throws after all checkmarks
    /// have already been hidden.
    /// </summary>
    public void SelectTexure(int value)
    {
        for (int i = 0; i < CellTexturesCheckmarks.Count; i++)
        {
            CellTexturesCheckmarks[i].SetActive(false);
        }
        TextureSelect = value;
        CellTexturesCheckmarks[value].SetActive(true);
        AudioController.PlaySound(AudioKey.Click);

        // Any exception from SetCellTexture is swallowed, so the selection and checkmark still
        // stand even if the cells fail to update.
        try
        {
            if (GameplayController.Instance != null)
                GameplayController.Instance.SetCellTexture();
        }
        catch { }
    }

    public void PlaySound()
    {
        AudioController.PlaySound(AudioKey.Click);
    }

    /// <summary>
    /// Closing the window saves all options through Profile and refreshes audio. Opening it reads
    /// the real fullscreen state so the toggle matches the screen.
    /// </summary>
    public void EnableOptionsWindow(bool value)
    {
        OptionsWindow.SetActive(value);
        if (!value)
        {
            Profile.SaveOptions();
            AudioController.Refresh();
        }
        else
        {
            EnableFullScreen = (Screen.fullScreen);
            FullScreenToggle.isOn = (Screen.fullScreen);
        }
    }

    public void EnableAuthorsWindow(bool value)
    {
        AuthorsWindow.SetActive(value);
    }

    /// <summary>
    /// On opening with no mode chosen, the Casual toggle is switched on as the default choice. With
    /// a mode already set, only the description text is updated to match it.
    /// </summary>
    public void EnableDifficultyWindow(bool value)
    {
        if (value)
        {
            if (DifficultyMode == Difficulty.None)
            {
                CasualModeToggle.isOn = true;
            }
            else if (DifficultyMode == Difficulty.Casual)
            {
                DifficultyDiscriptionText.text = Localizator.GetText("options_casual_discription_txt");
            }
            else if (DifficultyMode == Difficulty.Advenced)
            {
                DifficultyDiscriptionText.text = Localizator.GetText("options_advanced_discription_txt");
            }
        }

        // Activated after the text is prepared, and also used to hide the window when value is
        // false.
        DifficultyWindow.SetActive(value);
    }

    /// <summary>
    /// Runs every physics step. While the options window is visible it copies Screen.fullScreen
    /// into the property and the toggle, so any fullscreen change from outside the toggle shows up
    /// in the window.
    /// </summary>
    void FixedUpdate()
    {
        if (OptionsWindow.activeInHierarchy)
        {
            EnableFullScreen = (Screen.fullScreen);
            FullScreenToggle.isOn = (Screen.fullScreen);
        }
    }
}
