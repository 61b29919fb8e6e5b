/*
 * Drives the whole game through typed commands from boot: title loading, profile creation, listing
 * and deletion, the options and difficulty windows, layout after a resize, quitting, focus pauses
 * and the cheats help. Each test boots or creates a first profile through the shared Play helpers.
 * It then checks the printed object lines, the Profile store and the save file. Engine.Reset and a
 * cleared Initialized flag let a test boot a second time.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The Loader and Title jobs, typed into the start.
/// </summary>
public class TitleTests : Play
{
    [Fact]
    public void StartInitialisesEverythingAndOpensTitle()
    {
        Boot();

        // After boot the Title scene is active with platform "windows", language "en" and two
        // worlds, the Play label is shown and the music plays at half volume.
        Assert.Equal(Scenes.Title, ScenesController.GetActiveSceneName());
        Assert.Equal(("windows", "en", 2), (Game.Platform, Game.Language, Game.WorldsCount));
        Assert.Equal("Label \"Play\"", Shown("Label"));
        Assert.Equal("Music Track volume=0.50 playing", Shown("Music Track"));
    }

    [Fact]
    public void FirstRunRefusesBlankAndExistingNamesThenCreates()
    {
        Boot();
        // Before any profile exists, the name field holds "Player" and Cancel is disabled.
        // Clearing the name disables Create.
        Assert.Equal("Profile Name [Player]", Shown("Profile Name"));
        Assert.Equal("Cancel (can't be clicked)", Shown("Cancel"));
        Assert.Equal("Create (can't be clicked)", Type("set Profile Name", "show Create").Trim());

        Type("set Profile Name Ann", "click Create");

        Assert.Equal("Welcome Text \"Welcome, Ann!\"", Shown("Welcome Text"));
        Assert.Equal(new System.Collections.Generic.List<object> { true, 0 }, Profile.GetLevelState(1, 1));
        Assert.Contains("Ann", Saved);
        // Typing an existing name shows the exists message and keeps Create disabled, and clicking
        // Create prints that it can't be clicked.
        Type("click Profiles", "click New Profile", "set Profile Name Ann");
        Assert.Equal("Profile Exists \"A profile of that name exists\"", Shown("Profile Exists"));
        Assert.Contains("Create can't be clicked", Type("click Create"));
    }

    [Fact]
    public void ProfilesWindowListsSelectsAndStopsWhenTheSlotsAreFull()
    {
        CreateFirstProfile("Ann");
        // After three profiles New Profile is disabled. Slot 1 holds the second profile, Bob,
        // which becomes selected and gets the select border.
        Type("click Profiles", "click New Profile", "set Profile Name Bob", "click Create",
            "click New Profile", "set Profile Name Cid", "click Create");

        Assert.Contains("New Profile can't be clicked", Type("click New Profile"));
        Type("click Profile Slot 1");
        Assert.Equal("Welcome Text \"Welcome, Bob!\"", Shown("Welcome Text"));
        Assert.Contains("Name \"Bob\"\n    Border sprite=Select Border", Type("show Profiles Window"));
    }

    [Fact]
    public void DeletingMovesTheSelectionOnAndTheLastOpensTheCreateWindow()
    {
        CreateFirstProfile("Ann");
        Type("click Profiles", "click New Profile", "set Profile Name Bob", "click Create");

        // Deleting the selected Bob moves the selection to Ann and drops Bob from the save file.
        // Deleting Ann leaves no profiles and shows the create window with Cancel disabled.
        Type("click Delete Profile", "click Delete");
        Assert.Equal("Ann", Profile.SelectedProfile);
        Assert.DoesNotContain("Bob", Saved);

        Type("click Delete Profile", "click Delete");
        Assert.False(Profile.HasProfiles());
        Assert.Equal("Cancel (can't be clicked)", Shown("Cancel"));
    }

    [Fact]
    public void OptionsAreAppliedSavedOnCloseAndLoadWithTheirProfile()
    {
        CreateFirstProfile("Ann");
        // Volume changes reach the playing music and click sound at once. Full Screen switches to
        // windowed mode, and Game Cursor leaves no current cursor.
        Type("click Options", "set Music Volume 0.8", "set Sound Volume 0.2", "click Full Screen", "click Game Cursor", "click Cell Texture 2");
        Assert.Equal("Music Track volume=0.80 playing", Shown("Music Track"));
        Assert.Equal("Click Sound volume=0.20 playing", Shown("Click Sound"));
        Assert.Equal((false, null), (Screen.fullScreen, Cursor.Current));
        Type("click Authors");
        Assert.Equal("Authors Text \"Made by the game's team.\"", Shown("Authors Text"));
        Type("click Close Authors", "click Close Options");

        // A new profile starts with 0.50 music and the default cursor. Going back to slot 0
        // reloads Ann's 0.80 music, game cursor off and texture 2, so her options were saved when
        // the window closed.
        Type("click Profiles", "click New Profile", "set Profile Name Bob", "click Create", "click Options");
        Assert.Equal(("Music Volume =0.50", "Cursor"), (Shown("Music Volume"), Cursor.Current.name));

        Type("click Close Options", "click Profile Slot 0", "click Options");
        Assert.Equal(("Music Volume =0.80", "Game Cursor [off]", 2), (Shown("Music Volume"), Shown("Game Cursor"), Options.Instance.TextureSelect));
    }

    [Fact]
    public void DifficultyTogglesMirrorEachOtherAndAreSaved()
    {
        CreateFirstProfile("Ann");
        // Choosing Advanced turns Casual off and is stored as the fifth options entry. Once a
        // difficulty is saved, Play goes straight to Home.
        Type("click Options", "click Difficulty");
        Assert.Equal("Casual [on]", Shown("Casual"));
        Assert.Contains("struck out on its own", Shown("Difficulty Description"));

        Type("click Advanced");
        Assert.Equal(("Casual [off]", Difficulty.Advenced), (Shown("Casual"), Options.Instance.DifficultyMode));
        Type("click Close Difficulty", "click Close Options");

        Assert.Equal(Difficulty.Advenced, (Difficulty)Profile.GetOptions()[4]);
        Assert.Contains("Scene: Home", Type("click Play", "wait 0"));
    }

    [Fact]
    public void TitlePlayOffersTheDifficultyUntilOneIsChosenAndExitQuits()
    {
        CreateFirstProfile("Ann");
        // After a move to 1920 by 1080 and a two-second wait, the back layer, camera size and logo
        // settle at these values.
        Type("move 1920 1080", "wait 2");
        Assert.Equal(("Back Layer at (3.00, 2.50, 0.00)", "Main Camera size=5.00", "Logo sprite=Logo en"), (Shown("Back Layer"), Shown("Main Camera"), Shown("Logo")));

        // On a new profile, Play opens the difficulty window with Casual on, and closing it stores
        // Casual. Exit then Quit makes a command report a stop.
        Type("click Play");
        Assert.Equal("Casual [on]", Shown("Casual"));
        Type("click Close Difficulty");
        Assert.Equal(Difficulty.Casual, (Difficulty)Profile.GetOptions()[4]);
        Type("click Exit", "click Quit");
        Assert.True(Stopped);

        // Resetting the engine and clearing Initialized let Boot run again over the same save,
        // where the stored choice sends Play to Home.
        Engine.Reset();
        Profile.Initialized = false;
        Boot();
        Assert.Contains("Scene: Home", Type("click Play", "wait 0"));
    }

    [Fact]
    public void LosingFocusOpensOnePauseWindowThatPausesTheMusic()
    {
        CreateFirstProfile("Ann");
        // Losing focus twice still opens only one pause window. It stops the music (no "playing")
        // and marks a window active, and closing it resumes the music.
        Type("focus off", "focus on", "focus off");

        Assert.Single(Engine.Objects, o => o.name == "Pause Window(Clone)");
        Assert.Equal("Music Track volume=0.50", Shown("Music Track"));
        Assert.True(Game.AnyWindowActive);

        Type("click Close Pause");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Pause Window(Clone)");
        Assert.Equal("Music Track volume=0.50 playing", Shown("Music Track"));
    }

    [Fact]
    public void F1ShowsTheCheatsHelpOnlyWhenTheCheatsFileExists()
    {
        // F1 prints the cheats help only when a Cheats file is in the data folder: it is absent on
        // the first boot and printed after the file is written and the game reboots. The finally
        // block deletes the file so later tests boot without it.
        string marker = Application.dataPath + "/Cheats";
        Boot();
        Assert.DoesNotContain("Keypad0", Type("key F1"));

        Engine.Reset();
        File.WriteAllText(marker, string.Empty);
        try
        {
            Boot();
            Assert.Contains(LoaderScene.CheatsHelp, Type("key F1"));
        }
        finally
        {
            File.Delete(marker);
        }
    }
}
