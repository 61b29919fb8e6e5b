/*
 * Builds the Loader scene's objects in code: a Game holding the gameplay settings, then Options,
 * Profile and AudioController objects with their windows, a splash screen, a loading screen and
 * Cheats, and finally a LoaderController that receives references to the five subsystems it sets
 * up. The name–value pairs passed to Add and Set match serialized fields of the component; for
 * example, AudioController's track and sounds. UI callbacks are wired by method name, optionally
 * with one argument. The same method therefore often opens a window with true and closes it with
 * false.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The Loader scene: LoaderController and the subsystems it initialises. Profile, Options, Game,
/// AudioController, LoadingScreen and Cheats keep themselves across scenes with their windows.
/// </summary>
public static class LoaderScene
{
    /// <summary>
    /// Number of profile slot buttons. Slot i passes i to SelectProfile, so with 3 the indices run
    /// 0 to 2.
    /// </summary>
    public const int ProfileSlots = 3;
    /// <summary>
    /// Number of cell texture buttons. Texture i passes i to SelectTexure and owns the i-th
    /// checkmark.
    /// </summary>
    public const int CellTextures = 3;

    /// <summary>
    /// Handed to Cheats as cheatsHelpText; the newline splits the home-screen keys from the
    /// gameplay keys.
    /// </summary>
    public const string CheatsHelp = "Home: Keypad0 opens the next level, Keypad1 opens every level, Keypad2 adds 50000 coins, " +
        "Keypad3 unlocks every object, Keypad9 deletes the profile.\nGameplay: Keypad0 passes the level, Keypad2 adds 50000 coins, " +
        "Keypad9 deletes the profile.";

    /// <summary>
    /// Creation order matters only for LoaderController, which must come after every object it is
    /// given.
    /// </summary>
    public static void Create(GameplaySettings settings)
    {
        // The settings built at boot go to Game's currentGameplaySettings field.
        Game game = Add<Game>(Make("Game"), "currentGameplaySettings", settings);
        Options options = CreateOptions();
        Profile profile = CreateProfile();
        AudioController audio = CreateAudio();
        SplashScreenController splash = Add<SplashScreenController>(Make("Splash Screen"));
        LoadingScreen loading = Add<LoadingScreen>(Make("Loading Screen"));
        Add<Cheats>(Make("Cheats"), "cheatsHelpText", CheatsHelp);

        // Made last, so the others have woken before its Awake initialises them.
        Add<LoaderController>(Make("Loader"), "splashScreen", splash, "game", game, "profile", profile,
            "options", options, "audio", audio, "loadingScreen", loading);
    }

    /// <summary>
    /// Builds three windows under one Profile root: the slot list, the create form and the delete
    /// confirmation. Every button calls back into the same Profile component.
    /// </summary>
    static Profile CreateProfile()
    {
        GameObject root = Make("Profile");
        Profile profile = root.AddComponent<Profile>();

        GameObject list = Window("Profiles Window", root);
        List<GameObject> slots = new List<GameObject>();
        List<TextMeshProUGUI> names = new List<TextMeshProUGUI>();
        List<Image> borders = new List<Image>();
        // The three lists are filled in step, so slot i's button, name text and border share index
        // i when Profile gets them.
        for (int i = 0; i < ProfileSlots; i++)
        {
            Button slot = Button("Profile Slot", list, profile, "SelectProfile", i);
            slots.Add(slot.gameObject);
            names.Add(Text("Name", slot.gameObject));
            // Each slot's border is an Image on its own child, which Profile can switch between
            // the select and normal border art passed below.
            borders.Add(Add<Image>(Make("Border", slot.gameObject)));
        }
        // New Profile is kept as profileCreateButton; Delete and Close are only wired, not stored.
        Button create = Button("New Profile", list, profile, "EnableCreateProfileWindow", true);
        Button("Delete Profile", list, profile, "EnableDeleteProfileWindow", true);
        Button("Close Profiles", list, profile, "EnableProfilesWindow", false);

        GameObject createWindow = Window("Create Profile Window", root);
        TextMeshProUGUI createTitle = Text("Create Profile Title", createWindow);
        InputField nameField = Input("Profile Name", createWindow, profile, "ProfileNameInputFieldChange");
        // Create and Cancel carry ButtonState, so Profile can make them clickable or not through
        // ButtonState's Enabled and Disabled.
        ButtonState createButton = Add<ButtonState>(Button("Create", createWindow, profile, "CreateProfile").gameObject);
        ButtonState cancelButton = Add<ButtonState>(Button("Cancel", createWindow, profile, "EnableCreateProfileWindow", false).gameObject);
        TextMeshProUGUI exists = Text("Profile Exists", createWindow, "", false);

        GameObject deleteWindow = Window("Delete Profile Window", root);
        TextMeshProUGUI deleteQuestion = Text("Delete Question", deleteWindow);
        Button("Delete", deleteWindow, profile, "DeleteProfile");
        Button("Keep", deleteWindow, profile, "EnableDeleteProfileWindow", false);

        // Profile gets the game object of the exists text, not the text component.
        Set(profile, "profilesWindow", list, "profileCreateButton", create, "profilesButtons", slots,
            "profilesNamesTexts", names, "profilesBorders", borders, "selectBorder", Art("Select Border"),
            "normalBorder", Art("Normal Border"), "createProfileWindow", createWindow, "profileNameInputField", nameField,
            "profileCreateWindowButton", createButton, "profileCancelCreateWindowButton", cancelButton,
            "existProfileTextObject", exists.gameObject, "deleteProfileWindow", deleteWindow);
        // Only these three texts take localized keys; slot names are left for Profile to fill.
        Localize(root, ("profile_create_txt", createTitle), ("profile_exists_txt", exists), ("profile_delete_question_txt", deleteQuestion));
        return profile;
    }

    /// <summary>
    /// Builds the options window with its Difficulty and Authors sub-windows under one Options
    /// root, all wired to that Options component.
    /// </summary>
    static Options CreateOptions()
    {
        GameObject root = Make("Options");
        Options options = root.AddComponent<Options>();

        GameObject window = Window("Options Window", root);
        Slider music = Slider("Music Volume", window, options, "MusicValueChange");
        Slider sound = Slider("Sound Volume", window, options, "SoundValueChange");
        Toggle fullScreen = Toggle("Full Screen", window, options, "FullScreenValueChange");
        Toggle cursor = Toggle("Game Cursor", window, options, "GameCursorValueChange");
        List<GameObject> checkmarks = new List<GameObject>();
        // Each texture button gets a child checkmark made inactive, so no texture shows as chosen
        // until Options activates one.
        for (int i = 0; i < CellTextures; i++)
        {
            // The method name is passed as spelled and must match Options' method for the callback
            // to bind.
            Button texture = Button("Cell Texture", window, options, "SelectTexure", i);
            checkmarks.Add(Make("Checkmark", texture.gameObject, false));
        }
        // Opening Difficulty or Authors also calls PlaySound; the close buttons get no second
        // listener.
        Button("Difficulty", window, options, "EnableDifficultyWindow", true).onClick.AddPersistentListener(options, "PlaySound");
        Button("Authors", window, options, "EnableAuthorsWindow", true).onClick.AddPersistentListener(options, "PlaySound");
        Button("Close Options", window, options, "EnableOptionsWindow", false);

        GameObject difficulty = Window("Difficulty Window", root);
        Toggle casual = Toggle("Casual", difficulty, options, "CasualModeValueChange");
        Toggle advanced = Toggle("Advanced", difficulty, options, "AdvancedModeValueChange");
        TextMeshProUGUI description = Text("Difficulty Description", difficulty);
        Button("Close Difficulty", difficulty, options, "EnableDifficultyWindow", false);

        GameObject authors = Window("Authors Window", root);
        TextMeshProUGUI authorsText = Text("Authors Text", authors);
        Button("Close Authors", authors, options, "EnableAuthorsWindow", false);

        Set(options, "optionsWindow", window, "authorsWindow", authors, "difficultyWindow", difficulty,
            "musicSlider", music, "soundSlider", sound, "fullScreenToggle", fullScreen, "gameCursorToggle", cursor,
            "casualModeToggle", casual, "advancedModeToggle", advanced, "difficultyDiscriptionText", description,
            "cellTexturesCheckmarks", checkmarks);

        // Each slider and toggle label is localized under its own key, so the keys must exist in
        // the language files or the key itself is shown.
        Localize(root, ("options_music_txt", Text("Label", music.gameObject)), ("options_sound_txt", Text("Label", sound.gameObject)),
            ("options_fullscreen_txt", Text("Label", fullScreen.gameObject)), ("options_cursor_txt", Text("Label", cursor.gameObject)),
            ("options_casual_txt", Text("Label", casual.gameObject)), ("options_advanced_txt", Text("Label", advanced.gameObject)),
            ("options_authors_txt", authorsText));
        return options;
    }

    /// <summary>
    /// Builds one music source and one sound source per AudioKey value. Fifteen keys give sixteen
    /// AudioSources under the Audio root.
    /// </summary>
    static AudioController CreateAudio()
    {
        GameObject root = Make("Audio");
        AudioSource track = Add<AudioSource>(Make("Music Track", root));
        List<AudioObject> sounds = new List<AudioObject>();
        // Enum.GetValues yields the keys in declaration order, so the array runs Hit, Click and so
        // on. Each child is named after its key, as in "Hit Sound".
        foreach (AudioKey key in Enum.GetValues<AudioKey>())
            sounds.Add(new AudioObject { Key = key, Source = Add<AudioSource>(Make(key + " Sound", root)) });
        // Converted to an array because AudioController stores its sounds as an array of structs.
        return Add<AudioController>(root, "track", track, "sounds", sounds.ToArray());
    }
}
