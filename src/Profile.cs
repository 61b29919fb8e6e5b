/*
 * Keeps player save profiles in one XML file and drives the profile windows that list, create and
 * delete them. The file has one root element whose attribute names the selected profile, with one
 * child element per profile holding options, parameters, comics, objects and per-world level
 * elements; most stored values pass through Encrypter on write and Decrypter on read. The UI
 * methods read profile names from the shared static XmlDocument, and the static methods query and
 * change that document and cache progress values (coins, world, level, tutorial flag) in static
 * fields. Initialize must run before any other static member, because they all read
 * Document.FirstChild. Most changes end with Save(), which writes the whole document to disk.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Unity component for the profile screens combined with static storage for profile data. Instance
/// and all the static fields are shared by every copy of the component.
/// </summary>
public class Profile:MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened component is the one returned.
    /// </summary>
    private static Profile instance;

    [SerializeField] private GameObject profilesWindow;
    [SerializeField] private Button profileCreateButton;
    /// <summary>
    /// Indexed in parallel with profilesNamesTexts and profilesBorders. ResetProfilesButtons needs
    /// this list to be at least as long as profilesNamesTexts.
    /// </summary>
    [SerializeField] private List<GameObject> profilesButtons;

    /// <summary>
    /// Its count sets how many names ResetProfilesButtons asks for, and MarkSelectProfile compares
    /// these texts with SelectedProfile to find the selected slot.
    /// </summary>
    [SerializeField] private List<TextMeshProUGUI> profilesNamesTexts;
    [SerializeField] private List<Image> profilesBorders;
    /// <summary>
    /// Border sprite for the slot whose label equals SelectedProfile; normalBorder is used for
    /// every other slot.
    /// </summary>
    [SerializeField] private Sprite selectBorder;
    [SerializeField] private Sprite normalBorder;

    [SerializeField] private GameObject createProfileWindow;
    [SerializeField] private InputField profileNameInputField;
    /// <summary>
    /// Toggled through ButtonState.Enabled/Disabled whenever the typed name changes or the create
    /// window opens.
    /// </summary>
    [SerializeField] private ButtonState profileCreateWindowButton;
    [SerializeField] private ButtonState profileCancelCreateWindowButton;
    /// <summary>
    /// Shown only while the typed name matches an existing profile.
    /// </summary>
    [SerializeField] private GameObject existProfileTextObject;

    [SerializeField] private GameObject deleteProfileWindow;

    [Header("Preload")]
    private static bool initialized;
    /// <summary>
    /// Shared profile document. Its FirstChild is taken as the root element, and each child of that
    /// root is one profile.
    /// </summary>
    private static XmlDocument document;
    /// <summary>
    /// Name of the active profile. GetNodeOfSelectProfile matches it against each profile's name
    /// attribute, and an empty value matches no profile created through the create window.
    /// </summary>
    private static string selectedProfile;
    /// <summary>
    /// Folder that holds the save file; the file name is appended with "/" when loading and saving.
    /// </summary>
    private static string path;

    [Header("Parametrs")]
    private static int coins;
    /// <summary>
    /// Always kept within 1..Game.WorldsCount by the CurrentWorld setter.
    /// </summary>
    private static int currentWorld;
    private static int currentLevel;
    /// <summary>
    /// Receive the previous current values each time CurrentWorld or CurrentLevel is assigned.
    /// </summary>
    private static int lastWorld;
    private static int lastLevel;
    private static bool tutorialEnable;

    public static Profile Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    public GameObject ProfilesWindow
    {
        get
        {
            return profilesWindow;
        }
        set
        {
            profilesWindow = value;
        }
    }

    public Button ProfileCreateButton
    {
        get
        {
            return profileCreateButton;
        }
        set
        {
            profileCreateButton = value;
        }
    }

    public List<GameObject> ProfilesButtons
    {
        get
        {
            return profilesButtons;
        }
        set
        {
            profilesButtons = value;
        }
    }

    public List<TextMeshProUGUI> ProfilesNamesTexts
    {
        get
        {
            return profilesNamesTexts;
        }
        set
        {
            profilesNamesTexts = value;
        }
    }

    public List<Image> ProfilesBorders
    {
        get
        {
            return profilesBorders;
        }
        set
        {
            profilesBorders = value;
        }
    }

    public Sprite SelectBorder
    {
        get
        {
            return selectBorder;
        }
        set
        {
            selectBorder = value;
        }
    }

    public Sprite NormalBorder
    {
        get
        {
            return normalBorder;
        }
        set
        {
            normalBorder = value;
        }
    }

    public GameObject CreateProfileWindow
    {
        get
        {
            return createProfileWindow;
        }
        set
        {
            createProfileWindow = value;
        }
    }

    public InputField ProfileNameInputField
    {
        get
        {
            return profileNameInputField;
        }
        set
        {
            profileNameInputField = value;
        }
    }

    public ButtonState ProfileCreateWindowButton
    {
        get
        {
            return profileCreateWindowButton;
        }
        set
        {
            profileCreateWindowButton = value;
        }
    }

    public ButtonState ProfileCancelCreateWindowButton
    {
        get
        {
            return profileCancelCreateWindowButton;
        }
        set
        {
            profileCancelCreateWindowButton = value;
        }
    }

    public GameObject ExistProfileTextObject
    {
        get
        {
            return existProfileTextObject;
        }
        set
        {
            existProfileTextObject = value;
        }
    }

    public GameObject DeleteProfileWindow
    {
        get
        {
            return deleteProfileWindow;
        }
        set
        {
            deleteProfileWindow = value;
        }
    }

    /// <summary>
    /// Keeps this object alive across scene loads, so the sceneLoaded handler that Initialize may
    /// register stays valid.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Input-field change handler. An existing name always disables creation and shows the warning.
    /// Otherwise only an exactly empty string or a single space counts as blank; for example, two
    /// spaces still enable the button.
    /// </summary>
    public void ProfileNameInputFieldChange(string value)
    {
        if(!IsExsistProfile(value))
        {
            ExistProfileTextObject.SetActive(false);
            if(value == string.Empty || value == " ")
            {
                ProfileCreateWindowButton.Disabled();
            }
            else
            {
                ProfileCreateWindowButton.Enabled();
            }
        }
        else
        {
            ExistProfileTextObject.SetActive(true);
            ProfileCreateWindowButton.Disabled();
        }
    }

    /// <summary>
    /// Rebuilds the profile list. The names array is sized to the label count, and slots past the
    /// profile count stay null and are hidden. Example: three labels and profiles "A" and "B" give
    /// ["A","B",null], so the third button is hidden.
    /// </summary>
    private void ResetProfilesButtons()
    {
        string[] names = new string[ProfilesNamesTexts.Count];
        // SetProfileNames writes one entry per profile, so more profiles than labels would index
        // past the array.
        SetProfileNames(ref names);
        for(int i=0; i< names.Length; i++)
        {
            if(names[i] != null)
            {
                ProfilesButtons[i].SetActive(true);
                ProfilesNamesTexts[i].text = names[i];
            }
            else
            {
                ProfilesButtons[i].SetActive(false);
            }
        }

        // Disables the create button's component once every button slot is in use, so no profile
        // can be added beyond what the list can show.
        if(GetProfileCount() >= ProfilesButtons.Count)
        {
            ProfileCreateButton.enabled = false;
        }
        else
        {
            ProfileCreateButton.enabled = true;
        }

        // Runs after the labels are updated, because selection is marked by comparing label text.
        MarkSelectProfile();
    }

    /// <summary>
    /// Gives each border the select sprite when its label equals SelectedProfile and the normal
    /// sprite otherwise. It relies on profilesNamesTexts being at least as long as profilesBorders.
    /// </summary>
    private void MarkSelectProfile()
    {
        for(int i=0; i<ProfilesBorders.Count; i++)
        {
            ProfilesBorders[i].sprite = ProfilesNamesTexts[i].text == SelectedProfile ? SelectBorder : NormalBorder;
        }
    }

    /// <summary>
    /// Coroutine that clears and focuses the name field, then waits one frame before putting in the
    /// localized default name and moving the caret to its end. The text is therefore set after the
    /// activation requested in the previous frame.
    /// </summary>
    private System.Collections.IEnumerator InstilizeProfileCreateDefaultName()
    {
        ProfileNameInputField.text = string.Empty;
        ProfileNameInputField.ActivateInputField();

        yield return null;

        ProfileNameInputField.text = Localizator.GetText("profile_default_name");
        ProfileNameInputField.caretPosition = ProfileNameInputField.text.Length;
    }

    public void EnableProfilesWindow(bool value)
    {
        ProfilesWindow.SetActive(value);
        if(value)
        {
            ResetProfilesButtons();
        }
    }

    /// <summary>
    /// Shows or hides the create window and restarts the default-name coroutine in both cases.
    /// StartCoroutine runs up to the first yield at once, so the existence check below sees the
    /// just-cleared empty text, not the default name.
    /// </summary>
    public void EnableCreateProfileWindow(bool value)
    {
        CreateProfileWindow.SetActive(value);
        StartCoroutine(InstilizeProfileCreateDefaultName());

        if (IsExsistProfile(ProfileNameInputField.text))
        {
            ProfileCreateWindowButton.Disabled();
            ExistProfileTextObject.SetActive(true);
        }
        else
        {
            ProfileCreateWindowButton.Enabled();
            ExistProfileTextObject.SetActive(false);
        }

        // With no profiles left, cancel is disabled, so the window can only be closed by creating
        // a profile.
        if (!HasProfiles())
        {
            ProfileCancelCreateWindowButton.Disabled();
        }
        else
        {
            ProfileCancelCreateWindowButton.Enabled();
        }
    }

    public void EnableDeleteProfileWindow(bool value)
    {
        DeleteProfileWindow.SetActive(value);
    }

    /// <summary>
    /// Uses the label text at the given slot as the profile name. The selection is saved to disk
    /// before the list is redrawn and the title text refreshed. Load("all") then pulls the new
    /// profile's parameters and options into memory.
    /// </summary>
    public void SelectProfile(int value)
    {
        SetSelectProfile(ProfilesNamesTexts[value].text);
        ResetProfilesButtons();

        if (TitleController.Instance != null)
        {
            TitleController.Instance.ResetWelcomeText();
        }
        Load("all");
    }

    /// <summary>
    /// Does nothing for a duplicate name. Otherwise Create appends, selects and saves the profile
    /// and opens its first level, and the window, list, title text and cached values are then
    /// refreshed.
    /// </summary>
    public void CreateProfile()
    {
        if (!IsExsistProfile(ProfileNameInputField.text))
        {
            Create(ProfileNameInputField.text);
            EnableCreateProfileWindow(false);
            ResetProfilesButtons();

            if (TitleController.Instance != null)
            {
                TitleController.Instance.ResetWelcomeText();
            }
            Load("all");
        }
    }

    /// <summary>
    /// Removes the selected profile first, so SetSelectProfile() then picks the first remaining
    /// profile in document order, or an empty name when none is left. With no profiles left it
    /// opens the create window instead of loading values.
    /// </summary>
    public void DeleteProfile()
    {
        DeleteCurrentProfile();
        SetSelectProfile();

        if (!HasProfiles())
        {
            EnableCreateProfileWindow(true);
        }
        else
        {
            Load("all");
        }

        ResetProfilesButtons();
        EnableDeleteProfileWindow(false);

        if (TitleController.Instance != null)
        {
            TitleController.Instance.ResetWelcomeText();
        }

        Save();
    }

    public static bool Initialized
    {
        get
        {
            return initialized;
        }
        set
        {
            initialized = value;
        }
    }

    public static XmlDocument Document
    {
        get
        {
            return document;
        }
        set
        {
            document = value;
        }
    }

    public static string SelectedProfile
    {
        get
        {
            return selectedProfile;
        }
        set
        {
            selectedProfile = value;
        }
    }

    public static string Path
    {
        get
        {
            return path;
        }
        set
        {
            path = value;
        }
    }

    public static int Coins
    {
        get
        {
            return coins;
        }
        set
        {
            coins = value;
        }
    }

    /// <summary>
    /// Stores the old value in lastWorld, then clamps. Example with Game.WorldsCount 3: assigning 5
    /// gives 3, and assigning 0 gives 1.
    /// </summary>
    public static int CurrentWorld
    {
        get
        {
            return currentWorld;
        }
        set
        {
            lastWorld = currentWorld;
            currentWorld = value;
            if (currentWorld > Game.WorldsCount)
            {
                currentWorld = Game.WorldsCount;
            }
            if (currentWorld < 1)
            {
                currentWorld = 1;
            }
        }
    }

    /// <summary>
    /// Stores the old value in lastLevel. Levels per world is Game.LevelsCount / Game.WorldsCount,
    /// using integer division. Example with 30 levels and 3 worlds: assigning 11 moves to the next
    /// world and sets level 1. On the last world the world setter clamps, so the world stays the
    /// same and only the level resets to 1. Values below 1 are not clamped.
    /// </summary>
    public static int CurrentLevel
    {
        get
        {
            return currentLevel;
        }
        set
        {
            lastLevel = currentLevel;
            currentLevel = value;
            if (currentLevel > Game.LevelsCount / Game.WorldsCount)
            {
                CurrentWorld =  CurrentWorld + 1;
                currentLevel = 1;
            }
        }
    }

    public static int LastWorld
    {
        get
        {
            return lastWorld;
        }
        set
        {
            lastWorld = value;
        }
    }

    public static int LastLevel
    {
        get
        {
            return lastLevel;
        }
        set
        {
            lastLevel = value;
        }
    }

    public static bool TutorialEnable
    {
        get
        {
            return tutorialEnable;
        }
        set
        {
            tutorialEnable = value;
        }
    }

    #region Preload - Saves, Load and Create stuff

    /// <summary>
    /// Only the first call does any work. It loads the save file or builds an empty one, restores
    /// the selected profile name, and then either loads that profile's values or waits for the
    /// title scene to ask for a first profile.
    /// </summary>
    public void Initialize()
    {
        if (!Profile.Initialized)
        {
            Profile.Path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ProfileConstant.PathPC;
            Profile.Document = new XmlDocument();
            // A null resolver stops loading from fetching external DTDs or entities that the file
            // refers to.
            Profile.Document.XmlResolver = null;
            Profile.SelectedProfile = string.Empty;

            try
            {
                // Any failure here, such as a missing file, a missing folder, bad XML or a missing
                // root, falls through to building a new empty file. An unreadable file is first
                // copied aside, so its contents are kept.
                Profile.Document.Load(Profile.Path + "/" + ProfileConstant.FileName);
                XmlElement general = (XmlElement)Profile.Document.FirstChild;
                // Restores the last selection from the root's attribute. It stays empty if the
                // attribute is missing.
                Profile.SelectedProfile = general.GetAttribute(ProfileConstant.SelectPlayerAttributeName);
            }
            catch (Exception exception)
            {
                if (File.Exists(Profile.Path + "/" + ProfileConstant.FileName))
                {
                    Debug.LogError(exception.Message);
                    File.Copy(Profile.Path + "/" + ProfileConstant.FileName, Profile.Path + "/" + ProfileConstant.FileName + ".bak", true);
                }
                // CreateDirectory does nothing when the folder already exists, so it runs
                // unconditionally before the new file is written.
                Directory.CreateDirectory(Profile.Path);
                XmlNode general = Profile.Document.CreateElement(ProfileConstant.GeneralNodeName);
                ((XmlElement)general).SetAttribute(ProfileConstant.SelectPlayerAttributeName, string.Empty);
                Profile.Document.AppendChild(general);
                // Writes the empty root at once, so the next start finds a readable file.
                Profile.Save();
            }

            Profile.Initialized = true;

            // Tells the loader that profile data is ready, whichever branch above ran.
            LoaderController.Instance.ProfileReady = true;
            if (Profile.HasProfiles())
            {
                Profile.Load("all");
            }
            else
            {
                // With no profiles yet, the create window is opened once the title scene loads,
                // through OnSceneLoaded.
                SceneManager.sceneLoaded += OnSceneLoaded;
            }
        }
    }

    /// <summary>
    /// Ignores every scene except the title. On the title scene it opens the create window and
    /// unsubscribes, so the prompt appears only once.
    /// </summary>
    private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode)
    {
        if(ScenesController.GetActiveSceneName() == Scenes.Title)
        {
            EnableCreateProfileWindow(true);
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }

    public static bool HasProfiles()
    {
        if (GetProfileCount() > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts every child node of the root as a profile.
    /// </summary>
    public static int GetProfileCount()
    {
        return Profile.Document.FirstChild.ChildNodes.Count;
    }

    /// <summary>
    /// Linear search by the name attribute using ordinal, case-sensitive string equality.
    /// </summary>
    public static bool IsExsistProfile(string name)
    {
        XmlNodeList players = Profile.Document.FirstChild.ChildNodes;

        for (int i = 0; i < players.Count; i++)
        {
            XmlElement currentPlayer = (XmlElement)players[i];
            if (currentPlayer.GetAttribute(ProfileConstant.PlayerNodeAttributeName) == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes profile names in document order starting at index 0. The array must be at least as
    /// long as GetProfileCount(), and entries past the count are left untouched.
    /// </summary>
    public static void SetProfileNames(ref string[] names)
    {
        XmlNodeList players = Profile.Document.FirstChild.ChildNodes;

        for (int i = 0; i < players.Count; i++)
        {
            XmlElement currentPlayer = (XmlElement)players[i];
            names[i] = currentPlayer.GetAttribute(ProfileConstant.PlayerNodeAttributeName);
        }
    }

    /// <summary>
    /// Updates both the in-memory name and the root attribute, and saves the file immediately.
    /// </summary>
    public static void SetSelectProfile(string name)
    {
        Profile.SelectedProfile = name;
        XmlElement general = (XmlElement)Profile.Document.FirstChild;
        general.SetAttribute(ProfileConstant.SelectPlayerAttributeName, name);

        Profile.Save();
    }
    
    /// <summary>
    /// Selects the first profile in document order, or clears the selection when the root has no
    /// children.
    /// </summary>
    public static void SetSelectProfile()
    {
        if (Profile.HasProfiles())
        {
            XmlElement profile = (XmlElement)Profile.Document.FirstChild.FirstChild;
            SetSelectProfile(profile.GetAttribute(ProfileConstant.PlayerNodeAttributeName));
        }
        else
        {
            SetSelectProfile(string.Empty);
        }
    }

    /// <summary>
    /// Returns the first profile element whose name equals SelectedProfile, or null when none
    /// matches, for example when the selection is empty. The methods below use the result directly,
    /// so they need a selected profile that exists.
    /// </summary>
    public static XmlNode GetNodeOfSelectProfile()
    {
        XmlNodeList players = Profile.Document.FirstChild.ChildNodes;
        
        for (int i = 0; i < players.Count; i++)
        {
            XmlElement currentPlayer = (XmlElement)players[i];
            if(currentPlayer.GetAttribute(ProfileConstant.PlayerNodeAttributeName) == Profile.SelectedProfile)
            {
                return players[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Only detaches the node. Choosing a new selection and saving are left to the caller, as
    /// DeleteProfile does.
    /// </summary>
    public static void DeleteCurrentProfile()
    {
        Profile.Document.FirstChild.RemoveChild(Profile.GetNodeOfSelectProfile());
    }

    /// <summary>
    /// Returns the first child element with this name under the selected profile, so Load and Save
    /// can work on a parameters element even in a profile that lacks one.
    /// </summary>
    public static XmlNode GetNodeOfElement(string elementName)
    {
        XmlNode player = GetNodeOfSelectProfile();

        // When the element is missing, CreateNode appends it, so the indexer below finds it.
        if (player.SelectSingleNode(elementName) == null)
        {
            CreateNode(player, elementName);
        }

        return player[elementName];
    }

    /// <summary>
    /// Has no duplicate check; CreateProfile does that. The new profile becomes the selection
    /// before its children are built, and it gets options, parameters, comics, objects and then one
    /// element per world. After the save, OpenLevel() marks world 1, level 1 as open, which saves
    /// again.
    /// </summary>
    public static void Create(string name)
    {
        Profile.SelectedProfile = name;
        XmlElement general = (XmlElement)Profile.Document.FirstChild;
        general.SetAttribute(ProfileConstant.SelectPlayerAttributeName, name);

        XmlElement player = Profile.Document.CreateElement(ProfileConstant.PlayerNodeName);
        player.SetAttribute(ProfileConstant.PlayerNodeAttributeName, name);

        XmlNode newPlayer = Profile.Document.FirstChild.AppendChild(player);

        CreateOptions(newPlayer);
        CreatePlayerParameters(newPlayer);
        CreateComics(newPlayer);
        CreateObjects(newPlayer);
        CreateLevels(newPlayer);

        Profile.Save();

        Profile.OpenLevel();
    }

    private static void CreateNode(XmlNode player, string type)
    {
        player.AppendChild(Profile.Document.CreateElement(type));
    }

    /// <summary>
    /// Default options: both volumes 0.5, full screen taken from the current Screen state, game
    /// cursor on, difficulty None and texture 0. Each value is turned into a string and passed
    /// through Encrypter.
    /// </summary>
    private static void CreateOptions(XmlNode player)
    {
        XmlElement options = Profile.Document.CreateElement(ProfileConstant.PlayerOptionsNodeName);
        options.SetAttribute(ProfileConstant.PlayerMusicVolumeAttributeName, Encrypter.Encrypt(0.5f.ToString()));
        options.SetAttribute(ProfileConstant.PlayerSoundVolumeAttributeName, Encrypter.Encrypt(0.5f.ToString()));
        options.SetAttribute(ProfileConstant.PlayerEnableFullScreenAttributeName, Encrypter.Encrypt(Screen.fullScreen.ToString()));
        options.SetAttribute(ProfileConstant.PlayerEnableGameCursorAttributeName, Encrypter.Encrypt(true.ToString()));
        options.SetAttribute(ProfileConstant.PlayerDifficultyModeAttributeName, Encrypter.Encrypt(Difficulty.None.ToString()));
        options.SetAttribute(ProfileConstant.PlayerTextureSelectAttributeName, Encrypter.Encrypt(0.ToString()));

        player.AppendChild(options);
    }

    /// <summary>
    /// Default progress: world 1, level 1, tutorial on and 0 coins.
    /// </summary>
    private static void CreatePlayerParameters(XmlNode player)
    {
        XmlElement parameters = Profile.Document.CreateElement(ProfileConstant.PlayerParametersNodeName);
        parameters.SetAttribute(ProfileConstant.PlayerCurrentWorldAttributeName, Encrypter.Encrypt(1.ToString()));
        parameters.SetAttribute(ProfileConstant.PlayerCurrentLevelAttributeName, Encrypter.Encrypt(1.ToString()));
        parameters.SetAttribute(ProfileConstant.PlayerTutorialEnableAttributeName, Encrypter.Encrypt(true.ToString()));
        parameters.SetAttribute(ProfileConstant.PlayerCoinsCountAttributeName, Encrypter.Encrypt(0.ToString()));

        player.AppendChild(parameters);
    }

    /// <summary>
    /// The container and each entry use the same element name. Lookups search only the profile's
    /// direct children, so they find the container and not an entry. Every comic starts enabled,
    /// and each stores its loop index.
    /// </summary>
    private static void CreateComics(XmlNode player)
    {
        XmlElement comics = Profile.Document.CreateElement(ProfileConstant.PlayerComicsNodeName);
        for (int i = 0; i < Game.ComicsCount; i++)
        {
            XmlElement comic = Profile.Document.CreateElement(ProfileConstant.PlayerComicsNodeName);
            comic.SetAttribute(ProfileConstant.PlayerComicsIndexAttributeName, Encrypter.Encrypt(i.ToString()));
            comic.SetAttribute(ProfileConstant.PlayerComicsEnableAttributeName, Encrypter.Encrypt(true.ToString()));
            comics.AppendChild(comic);
        }

        player.AppendChild(comics);
    }

    /// <summary>
    /// Entries have no index attribute. Their position is their identity, and both SaveObjects and
    /// GetObjectsState rely on document order. All start false.
    /// </summary>
    private static void CreateObjects(XmlNode player)
    {
        XmlElement objects = Profile.Document.CreateElement(ProfileConstant.ObjectsNodeName);
        for (int i = 0; i < Game.ObjectsCount; i++)
        {
            XmlElement obj = Profile.Document.CreateElement(ProfileConstant.ObjectNodeName);
            obj.SetAttribute(ProfileConstant.ObjectStateAttributeName, Encrypter.Encrypt(false.ToString()));
            objects.AppendChild(obj);
        }
        player.AppendChild(objects);
    }

    /// <summary>
    /// World elements are appended straight to the profile, with no container, and numbered from 1
    /// in plain text. Each holds Game.LevelsCount / Game.WorldsCount levels; for example, 25 levels
    /// over 3 worlds gives 8 each and 24 in all. Level numbers are plain text, while state and
    /// stars are encrypted.
    /// </summary>
    private static void CreateLevels(XmlNode player)
    {
        for (int i = 0; i < Game.WorldsCount; i++)
        {
            XmlElement levels = Profile.Document.CreateElement(ProfileConstant.WorldNodeName);
            levels.SetAttribute(ProfileConstant.WorldNumberAttributeName, (i + 1).ToString());

            for (int j = 0; j < Game.LevelsCount / Game.WorldsCount; j++)
            {
                XmlElement level = Profile.Document.CreateElement(ProfileConstant.LevelNodeName);
                level.SetAttribute(ProfileConstant.LevelNumberAttributeName, (j + 1).ToString());
                level.SetAttribute(ProfileConstant.LevelStateAttributeName, Encrypter.Encrypt(false.ToString()));
                level.SetAttribute(ProfileConstant.LevelStarsCountAttributeName, Encrypter.Encrypt(0.ToString()));

                levels.AppendChild(level);
            }

            player.AppendChild(levels);
        }
    }

    #endregion

    #region Options - Save and Load
    /// <summary>
    /// Copies the current Options.Instance values into the profile's first options element. Casual
    /// and Advenced are stored by name, and any other mode is stored as None. The file is saved
    /// even when no options element is found.
    /// </summary>
    public static void SaveOptions()
    {
        XmlNode player = GetNodeOfSelectProfile();
        for (int i = 0; i < player.ChildNodes.Count; i++)
        {
            if (player.ChildNodes[i].Name == ProfileConstant.PlayerOptionsNodeName)
            {
                XmlElement options = (XmlElement)player.ChildNodes[i];

                options.SetAttribute(ProfileConstant.PlayerMusicVolumeAttributeName, Encrypter.Encrypt(Options.Instance.MusicVolume.ToString()));
                options.SetAttribute(ProfileConstant.PlayerSoundVolumeAttributeName, Encrypter.Encrypt(Options.Instance.SoundVolume.ToString()));
                options.SetAttribute(ProfileConstant.PlayerEnableFullScreenAttributeName, Encrypter.Encrypt(Options.Instance.EnableFullScreen.ToString()));
                options.SetAttribute(ProfileConstant.PlayerEnableGameCursorAttributeName, Encrypter.Encrypt(Options.Instance.EnableGameCursor.ToString()));

                switch (Options.Instance.DifficultyMode)
                {
                    case Difficulty.Casual:
                        options.SetAttribute(ProfileConstant.PlayerDifficultyModeAttributeName, Encrypter.Encrypt(Difficulty.Casual.ToString()));
                        break;
                    case Difficulty.Advenced:
                        options.SetAttribute(ProfileConstant.PlayerDifficultyModeAttributeName, Encrypter.Encrypt(Difficulty.Advenced.ToString()));
                        break;
                    default:
                        options.SetAttribute(ProfileConstant.PlayerDifficultyModeAttributeName, Encrypter.Encrypt(Difficulty.None.ToString()));
                        break;
                }
                options.SetAttribute(ProfileConstant.PlayerTextureSelectAttributeName, Encrypter.Encrypt(Options.Instance.TextureSelect.ToString()));
                break;
            }
        }

        Save();
    }

    /// <summary>
    /// Returns a list read by position: music and sound volume as decrypted strings, then full
    /// screen and cursor as bools, a Difficulty, and the texture index as an int. Any exception,
    /// including a missing profile or a value that fails to convert, is swallowed. The list can
    /// therefore be empty or cut short; a bad texture value leaves five items. Callers should check
    /// the count.
    /// </summary>
    public static List<object> GetOptions()
    {
        List<object> options = new List<object>();
        try
        {
            XmlNode player = Profile.GetNodeOfSelectProfile();

            for (int i = 0; i < player.ChildNodes.Count; i++)
            {
                if (player.ChildNodes[i].Name == ProfileConstant.PlayerOptionsNodeName)
                {
                    XmlElement current = (XmlElement)player.ChildNodes[i];

                    options.Add(Decrypter.Decrypt(current.GetAttribute(ProfileConstant.PlayerMusicVolumeAttributeName)));
                    options.Add(Decrypter.Decrypt(current.GetAttribute(ProfileConstant.PlayerSoundVolumeAttributeName)));
                    options.Add(Convert.ToBoolean(Decrypter.Decrypt(current.GetAttribute(ProfileConstant.PlayerEnableFullScreenAttributeName))));
                    options.Add(Convert.ToBoolean(Decrypter.Decrypt(current.GetAttribute(ProfileConstant.PlayerEnableGameCursorAttributeName))));
                    
                    switch(Decrypter.Decrypt(current.GetAttribute(ProfileConstant.PlayerDifficultyModeAttributeName)))
                    {
                        case "Casual":
                            options.Add(Difficulty.Casual);
                            break;
                        case "Advenced":
                            options.Add(Difficulty.Advenced);
                            break;
                        default:
                            options.Add(Difficulty.None);
                            break;
                    }

                    options.Add(Convert.ToInt32(Decrypter.Decrypt(current.GetAttribute(ProfileConstant.PlayerTextureSelectAttributeName))));
                }
            }
        }
        catch
        {

        }
        return options;
    }
    #endregion

    #region Comics - Save and Load
    /// <summary>
    /// Finds the comic by position among the container's children, not by its stored index
    /// attribute. An out-of-range value changes nothing, but the file is still saved.
    /// </summary>
    public static void SaveComics(int value, bool enable)
    {
        XmlNode player = Profile.GetNodeOfSelectProfile();
        for (int i = 0; i < player.ChildNodes.Count; i++)
        {
            if (player.ChildNodes[i].Name == ProfileConstant.PlayerComicsNodeName)
            {
                XmlElement comics = (XmlElement)player.ChildNodes[i];

                for (int j = 0; j < comics.ChildNodes.Count; j++)
                {
                    if (j == value)
                    {
                        XmlElement comic = (XmlElement)comics.ChildNodes[j];
                        comic.SetAttribute(ProfileConstant.PlayerComicsEnableAttributeName, Encrypter.Encrypt(enable.ToString()));
                        break;
                    }
                }
                break;
            }
        }

        Save();
    }

    /// <summary>
    /// Returns false when the profile has no comics container or the position is out of range.
    /// </summary>
    public static bool GetComicsState(int value)
    {
        XmlNode player = Profile.GetNodeOfSelectProfile();
        for (int i = 0; i < player.ChildNodes.Count; i++)
        {
            if (player.ChildNodes[i].Name == ProfileConstant.PlayerComicsNodeName)
            {
                XmlElement comics = (XmlElement)player.ChildNodes[i];

                for (int j = 0; j < comics.ChildNodes.Count; j++)
                {
                    if (j == value)
                    {
                        XmlElement comic = (XmlElement)comics.ChildNodes[j];
                        return Convert.ToBoolean(Decrypter.Decrypt(comic.GetAttribute(ProfileConstant.PlayerComicsEnableAttributeName)));
                    }
                }
            }
        }
        return false;
    }
    #endregion

    #region Objects - Save and Load
    /// <summary>
    /// Walks the stored entries in order and writes the matching list item. When the list is
    /// shorter, the index error is caught, that slot is written false and an error is logged.
    /// Example: five stored entries and a list of three leaves entries 3 and 4 false. Extra list
    /// items are ignored.
    /// </summary>
    public static void SaveObjects(List<bool> value)
    {
        XmlNode player = Profile.GetNodeOfSelectProfile();
        for (int i = 0; i < player.ChildNodes.Count; i++)
        {
            if (player.ChildNodes[i].Name == ProfileConstant.ObjectsNodeName)
            {
                XmlElement objects = (XmlElement)player.ChildNodes[i];

                for (int j = 0; j < objects.ChildNodes.Count; j++)
                {
                    try
                    {
                        XmlElement obj = (XmlElement)objects.ChildNodes[j];
                        obj.SetAttribute(ProfileConstant.ObjectStateAttributeName, Encrypter.Encrypt(value[j].ToString()));
                    }
                    catch
                    {
                        XmlElement obj = (XmlElement)objects.ChildNodes[j];
                        obj.SetAttribute(ProfileConstant.ObjectStateAttributeName, Encrypter.Encrypt(false.ToString()));
                        Debug.LogError("Ошибка при сейве объектов");
                    }
                }
                break;
            }
        }

        Save();
    }

    /// <summary>
    /// Returns states in document order, and an empty list when the profile has no objects element.
    /// </summary>
    public static List<bool> GetObjectsState()
    {
        List<bool> result = new List<bool>();

        XmlNode player = Profile.GetNodeOfSelectProfile();
        for (int i = 0; i < player.ChildNodes.Count; i++)
        {
            if (player.ChildNodes[i].Name == ProfileConstant.ObjectsNodeName)
            {
                XmlElement objects = (XmlElement)player.ChildNodes[i];

                for (int j = 0; j < objects.ChildNodes.Count; j++)
                {
                    XmlElement obj = (XmlElement)objects.ChildNodes[j];
                    result.Add(Convert.ToBoolean(Decrypter.Decrypt(obj.GetAttribute(ProfileConstant.ObjectStateAttributeName))));
                }
            }
        }

        return result;
    }
    #endregion

    #region Level - Save and Load
    /// <summary>
    /// A world counts as open when its first level's state is true. The world number is compared as
    /// text, and an unknown world gives false.
    /// </summary>
    public static bool GetWorldState(int world)
    {
        XmlNode player = Profile.GetNodeOfSelectProfile();
        for (int i = 0; i < player.ChildNodes.Count; i++)
        {
            if (player.ChildNodes[i].Name == ProfileConstant.WorldNodeName)
            {
                XmlElement worlds = (XmlElement)player.ChildNodes[i];

                if (worlds.GetAttribute(ProfileConstant.WorldNumberAttributeName) == world.ToString())
                {
                    XmlElement level = (XmlElement)worlds.ChildNodes[0];
                    return Convert.ToBoolean(Decrypter.Decrypt(level.GetAttribute(ProfileConstant.LevelStateAttributeName)));
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Counts consecutive open worlds starting from world 1 and stops at the first closed one.
    /// Example: worlds 1 and 2 open and world 3 closed gives 2; a closed world 1 gives 0.
    /// </summary>
    public static int GetMaxOpenWorld()
    {
        int result = 0;

        for (int i = 0; i < Game.WorldsCount; i++)
        {
            if (Profile.GetWorldState(i + 1))
            {
                result = i + 1;
            }
            else
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Writes state and stars only when the new star count is at least the stored one. Example:
    /// with 2 stored stars, saving 1 star changes nothing and skips the save. Any exception in the
    /// try, including one from the write or the save, runs the catch, which repeats the write with
    /// no comparison.
    /// </summary>
    public static void SaveLevel(int world, int level, bool state, int stars)
    {
        try
        {
            // The comparison uses the stored stars of the given world and level. When that level
            // is not found, indexing the empty list throws, and the catch writes without comparing.
            int currentCountStars = (int)GetLevelState(world, level)[1];
            if (currentCountStars <= stars)
            {
                XmlNode player = Profile.GetNodeOfSelectProfile();
                for (int i = 0; i < player.ChildNodes.Count; i++)
                {
                    if (player.ChildNodes[i].Name == ProfileConstant.WorldNodeName)
                    {
                        XmlElement worlds = (XmlElement)player.ChildNodes[i];

                        if (worlds.GetAttribute(ProfileConstant.WorldNumberAttributeName) == world.ToString())
                        {
                            for (int j = 0; j < worlds.ChildNodes.Count; j++)
                            {
                                XmlElement lvl = (XmlElement)worlds.ChildNodes[j];

                                if (lvl.GetAttribute(ProfileConstant.LevelNumberAttributeName) == level.ToString())
                                {
                                    lvl.SetAttribute(ProfileConstant.LevelStateAttributeName, Encrypter.Encrypt(state.ToString()));
                                    lvl.SetAttribute(ProfileConstant.LevelStarsCountAttributeName, Encrypter.Encrypt(stars.ToString()));
                                }
                            }
                        }
                    }
                }

                Save();
            }
        }
        catch
        {
            XmlNode player = Profile.GetNodeOfSelectProfile();
            for (int i = 0; i < player.ChildNodes.Count; i++)
            {
                if (player.ChildNodes[i].Name == ProfileConstant.WorldNodeName)
                {
                    XmlElement worlds = (XmlElement)player.ChildNodes[i];

                    if (worlds.GetAttribute(ProfileConstant.WorldNumberAttributeName) == world.ToString())
                    {
                        for (int j = 0; j < worlds.ChildNodes.Count; j++)
                        {
                            XmlElement lvl = (XmlElement)worlds.ChildNodes[j];

                            if (lvl.GetAttribute(ProfileConstant.LevelNumberAttributeName) == level.ToString())
                            {
                                lvl.SetAttribute(ProfileConstant.LevelStateAttributeName, Encrypter.Encrypt(state.ToString()));
                                lvl.SetAttribute(ProfileConstant.LevelStarsCountAttributeName, Encrypter.Encrypt(stars.ToString()));
                            }
                        }
                    }
                }
            }

            Save();
        }
    }

    /// <summary>
    /// Marks a level open with 0 stars. Because of the star comparison in SaveLevel, a level that
    /// already has stars is left unchanged.
    /// </summary>
    public static void OpenLevel(int world = 1, int level = 1)
    {
        Profile.SaveLevel(world, level, true, 0);
    }

    /// <summary>
    /// Moves forward through the CurrentLevel setter, so passing the last level of a world
    /// continues at level 1 of the next world. Example with 10 levels per world: world 1, level 10
    /// becomes world 2, level 1. The level is opened only if it is still closed. The in-memory
    /// position is not written here; Save("parameters") does that.
    /// </summary>
    public static void OpenNextLevel()
    {
        Profile.CurrentLevel = Profile.CurrentLevel + 1;

        bool currentState = (bool)Profile.GetLevelState(Profile.CurrentWorld, Profile.CurrentLevel)[0];
        if (!currentState)
        {
            Profile.SaveLevel(Profile.CurrentWorld, Profile.CurrentLevel, true, 0);
        }
    }

    /// <summary>
    /// Returns [open flag as bool, stars as int] for the matching world and level, or an empty list
    /// when either is not found.
    /// </summary>
    public static List<object> GetLevelState(int world, int level)
    {
        List<object> result = new List<object>();
        XmlNode player = Profile.GetNodeOfSelectProfile();
        for (int i = 0; i < player.ChildNodes.Count; i++)
        {
            if (player.ChildNodes[i].Name == ProfileConstant.WorldNodeName)
            {
                XmlElement worlds = (XmlElement)player.ChildNodes[i];

                if (worlds.GetAttribute(ProfileConstant.WorldNumberAttributeName) == world.ToString())
                {
                    for (int j = 0; j < worlds.ChildNodes.Count; j++)
                    {
                        XmlElement lvl = (XmlElement)worlds.ChildNodes[j];

                        if (lvl.GetAttribute(ProfileConstant.LevelNumberAttributeName) == level.ToString())
                        {
                            result.Add(Convert.ToBoolean(Decrypter.Decrypt(lvl.GetAttribute(ProfileConstant.LevelStateAttributeName))));
                            result.Add(Convert.ToInt32(Decrypter.Decrypt(lvl.GetAttribute(ProfileConstant.LevelStarsCountAttributeName))));
                            return result;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Counts consecutive open levels, from level 1, in the highest open world. With no open world
    /// the number is 0, GetLevelState returns an empty list, the index throws, and the catch ends
    /// the scan with 0.
    /// </summary>
    public static int GetMaxOpenLevel()
    {
        int result = 0;
        int currentWorlds = GetMaxOpenWorld();
        for (int i = 0; i < Game.LevelsCount / Game.WorldsCount; i++)
        {
            try
            {
                if ((bool)Profile.GetLevelState(currentWorlds, i + 1)[0])
                {
                    result = i + 1;
                }
                else
                {
                    break;
                }
            }
            catch
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Counts consecutive levels, from level 1 of the highest open world, that are open and have at
    /// least one star.
    /// </summary>
    public static int GetMaxCompleteLevel()
    {
        int result = 0;
        int currentWorlds = GetMaxOpenWorld();
        for (int i = 0; i < Game.LevelsCount / Game.WorldsCount; i++)
        {
            try
            {
                List<object> currentState = GetLevelState(currentWorlds, i + 1);
                if ((bool)currentState[0] && (int)currentState[1] > 0)
                {
                    result = i + 1;
                }
                else
                {
                    break;
                }
            }
            catch
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Marks every level of every world as open with 3 stars, then saves.
    /// </summary>
    public static void OpenAllLevel()
    {
        XmlNode player = Profile.GetNodeOfSelectProfile();
        for (int i = 0; i < player.ChildNodes.Count; i++)
        {
            if (player.ChildNodes[i].Name == ProfileConstant.WorldNodeName)
            {
                XmlElement worlds = (XmlElement)player.ChildNodes[i];

                for (int j = 0; j < worlds.ChildNodes.Count; j++)
                {
                    XmlElement lvl = (XmlElement)worlds.ChildNodes[j];

                    lvl.SetAttribute(ProfileConstant.LevelStateAttributeName, Encrypter.Encrypt(true.ToString()));
                    lvl.SetAttribute(ProfileConstant.LevelStarsCountAttributeName, Encrypter.Encrypt(3.ToString()));
                }
            }
        }

        Save();
    }
    #endregion

    #region Load and Save
    /// <summary>
    /// Type "parameters" reads the four values through the property setters. The world is therefore
    /// clamped, the last values take the previous in-memory values, and the level is set after the
    /// world, so an oversized level moves on to the next world. Type "options" hands off to
    /// Options.Instance.Reset. Type "shop" does nothing. Type "all" runs all three. Any other
    /// string, including the default, does nothing.
    /// </summary>
    public static void Load(string type = "")
    {
        if (type == "parameters")
        {
            XmlElement parameters = (XmlElement)GetNodeOfElement(ProfileConstant.PlayerParametersNodeName);
            Profile.CurrentWorld = Convert.ToInt32(Decrypter.Decrypt(parameters.GetAttribute(ProfileConstant.PlayerCurrentWorldAttributeName)));
            Profile.CurrentLevel = Convert.ToInt32(Decrypter.Decrypt(parameters.GetAttribute(ProfileConstant.PlayerCurrentLevelAttributeName)));
            Profile.TutorialEnable = Convert.ToBoolean(Decrypter.Decrypt(parameters.GetAttribute(ProfileConstant.PlayerTutorialEnableAttributeName)));
            Profile.Coins = Convert.ToInt32(Decrypter.Decrypt(parameters.GetAttribute(ProfileConstant.PlayerCoinsCountAttributeName)));
        }

        if (type == "options")
        {
            Options.Instance.Reset();
        }

        if(type == "shop")
        {
        }

        if(type == "all")
        {
            Profile.Load("parameters");
            Profile.Load("options");
            Profile.Load("shop");
        }
    }

    /// <summary>
    /// Type "parameters" copies the cached statics into the profile's parameters element and then
    /// writes the file. Type "all" and the default empty type both write the whole document. Other
    /// strings do nothing.
    /// </summary>
    public static void Save(string type = "")
    {
        if(type == "parameters")
        {
            XmlElement parameters = (XmlElement)GetNodeOfElement(ProfileConstant.PlayerParametersNodeName);
            parameters.SetAttribute(ProfileConstant.PlayerCurrentWorldAttributeName, Encrypter.Encrypt(Profile.CurrentWorld.ToString()));
            parameters.SetAttribute(ProfileConstant.PlayerCurrentLevelAttributeName, Encrypter.Encrypt(Profile.CurrentLevel.ToString()));
            parameters.SetAttribute(ProfileConstant.PlayerTutorialEnableAttributeName, Encrypter.Encrypt(Profile.TutorialEnable.ToString()));
            parameters.SetAttribute(ProfileConstant.PlayerCoinsCountAttributeName, Encrypter.Encrypt(Profile.Coins.ToString()));

            Save();
        }

        if (type == "all")
        {
            Save();
        }

        if (type == string.Empty)
        {
            try
            {
                // If the first write fails, for example because the folder was removed, the folder
                // is created and the write tried once more; a second failure is not caught.
                Profile.Document.Save(Profile.path + "/" + ProfileConstant.FileName);
            }
            catch
            {
                Directory.CreateDirectory(Profile.Path);
                Profile.Document.Save(Profile.path + "/" + ProfileConstant.FileName);
            }
        }
    }

    #endregion
}
