/*
 * Exercises the profile store directly, without scenes. Each test starts from a Profile
 * initialized for a small game of two worlds, six levels, three objects and one comic. Profile
 * calls read and write the selected profile's node and the save file. The tests check file
 * creation, keeping the best stars, opening levels and worlds, object flags, the selection after
 * deletion, and recovery of bad or missing data.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// The save rules that the jobs rest on, through Profile's own code.
/// </summary>
public class SaveTests : Fresh
{
    public SaveTests()
    {
        // A loader instance must exist before Profile.Initialize runs, because the first test
        // reads its ProfileReady flag afterwards.
        GameObject loader = new GameObject("Loader");
        loader.SetActive(false);
        LoaderController.Instance = loader.AddComponent<LoaderController>();
        Game.WorldsCount = 2;
        Game.LevelsCount = 6;
        Game.ObjectsCount = 3;
        Game.ComicsCount = 1;
        new GameObject("Profile").AddComponent<Profile>().Initialize();
    }

    [Fact]
    public void InitializeCreatesTheSaveFileAndReportsReady()
    {
        Assert.True(File.Exists(SaveFile));
        Assert.False(Profile.HasProfiles());
        Assert.True(LoaderController.Instance.ProfileReady);

        // Initialized is cleared so that the fresh component initializes again. The unparsable
        // file it finds is kept unchanged as a .bak copy.
        File.WriteAllText(SaveFile, "<unreadable");
        Profile.Initialized = false;
        new GameObject("Profile").AddComponent<Profile>().Initialize();
        Assert.Equal("<unreadable", File.ReadAllText(SaveFile + ".bak"));
    }

    [Fact]
    public void CreateSelectsTheNewProfileAndOpensTheFirstLevel()
    {
        Profile.Create("Ann");

        Assert.Equal("Ann", Profile.SelectedProfile);
        // Level state is a two-item list: the open flag, then the stars. A new profile has world 1
        // level 1 open and level 2 closed.
        Assert.Equal(new List<object> { true, 0 }, Profile.GetLevelState(1, 1));
        Assert.Equal(new List<object> { false, 0 }, Profile.GetLevelState(1, 2));
        Assert.Contains("Ann", File.ReadAllText(SaveFile));
    }

    [Fact]
    public void SaveLevelNeverLowersStoredStars()
    {
        Profile.Create("Ann");
        Profile.CurrentWorld = 1;
        Profile.CurrentLevel = 1;

        // Stars keep the highest value saved, so 3 followed by 1 leaves 3. Saving level 2 with
        // zero stars opens it with 0 stars.
        Profile.SaveLevel(1, 1, true, 3);
        Profile.SaveLevel(1, 1, true, 1);
        Profile.SaveLevel(1, 2, true, 0);

        Assert.Equal(3, Profile.GetLevelState(1, 1)[1]);
        Assert.Equal(new List<object> { true, 0 }, Profile.GetLevelState(1, 2));
    }

    [Fact]
    public void OpenNextLevelWrapsIntoTheNextWorld()
    {
        Profile.Create("Ann");
        Profile.CurrentWorld = 1;
        // Under these counts, level 3 is the last level of world 1. Opening the next level
        // therefore moves to world 2 level 1 and opens world 2.
        Profile.CurrentLevel = 3;

        Profile.OpenNextLevel();

        Assert.Equal((2, 1), (Profile.CurrentWorld, Profile.CurrentLevel));
        Assert.True(Profile.GetWorldState(2));
        Assert.Equal(2, Profile.GetMaxOpenWorld());
    }

    [Fact]
    public void MaxCompleteLevelCountsOnlyLevelsWithStars()
    {
        Profile.Create("Ann");
        Profile.CurrentWorld = 1;
        Profile.CurrentLevel = 1;
        Profile.SaveLevel(1, 1, true, 2);
        Profile.OpenNextLevel();

        Assert.Equal(1, Profile.GetMaxOpenWorld());
        Assert.Equal(2, Profile.GetMaxOpenLevel());
        // Level 1 has 2 stars and level 2 is open with none, so the highest open level is 2 but
        // the highest complete level is 1.
        Assert.Equal(1, Profile.GetMaxCompleteLevel());
    }

    [Fact]
    public void ObjectsStateRoundTrips()
    {
        Profile.Create("Ann");

        Profile.SaveObjects(new List<bool> { false, true, false });

        Assert.Equal(new List<bool> { false, true, false }, Profile.GetObjectsState());
    }

    [Fact]
    public void DeletingTheSelectedProfileFallsBackToTheFirstOrToNone()
    {
        Profile.Create("Ann");
        Profile.Create("Bob");

        // Deleting the selected Bob lets SetSelectProfile pick Ann, the first one left. Deleting
        // Ann then leaves an empty selection and no profiles.
        Profile.DeleteCurrentProfile();
        Profile.SetSelectProfile();
        Assert.Equal("Ann", Profile.SelectedProfile);

        Profile.DeleteCurrentProfile();
        Profile.SetSelectProfile();
        Assert.Equal(string.Empty, Profile.SelectedProfile);
        Assert.False(Profile.HasProfiles());
    }

    [Fact]
    public void SavingParametersRecreatesAMissingNode()
    {
        Profile.Create("Ann");
        XmlNode player = Profile.GetNodeOfSelectProfile();
        // With its parameters node removed, Save must rebuild the node. The 40 coins are written,
        // cleared in memory and read back by Load.
        player.RemoveChild(player[ProfileConstant.PlayerParametersNodeName]);
        Profile.Coins = 40;
        Profile.Save("parameters");
        Profile.Coins = 0;

        Profile.Load("parameters");

        Assert.Equal(40, Profile.Coins);
    }
}
