/*
 * Each fact reaches Home through ToHome, optionally with a coin count, or through a new profile
 * and the Title buttons. It then drives the world select, the level select pages, the shop, the
 * comic and the keypad cheats with typed commands. Checks read the active scene, the shown text of
 * objects, and the Profile state. Waits let page slides and purchases settle before they are read.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The Home jobs, typed into the start.
/// </summary>
public class HomeTests : Play
{
    [Fact]
    public void PlayGoesHomeWithTheCoinsShown()
    {
        ToHome(250);

        Assert.Equal((Scenes.Home, Scenes.Title), (ScenesController.GetActiveSceneName(), ScenesController.LastActiveScene));
        // The coins given to ToHome appear unchanged on Home.
        Assert.Equal("Coins \"250\"", Shown("Coins"));
    }

    [Fact]
    public void WorldSelectShowsOpenWorldsAndOpensTheLevelSelect()
    {
        ToHome();
        // World 1 starts at x 400 with a Lock child.
        Assert.Equal("World at (400.00, 0.00, 0.00)\n  Lock", Type("show World 1").Trim().Replace("\r", ""));

        Type("hover World 1", "hover World");
        Assert.Equal("World scale (1.10, 1.10, 1.10)", Shown("World"));

        Type("down 0", "up 0");
        Assert.Equal("Selected World \"Meadow\"", Shown("Selected World"));
    }

    [Fact]
    public void LevelSelectShowsLocksNewLevelsStarsAndPages()
    {
        ToHome();
        Profile.CurrentWorld = 1;
        Profile.CurrentLevel = 1;
        Profile.SaveLevel(1, 1, true, 2);
        Profile.OpenNextLevel();
        Type("hover World", "down 0", "up 0");

        // After saving 1-1 with 2 stars, the level shows two Star children, its preview, number
        // and name.
        Assert.Contains("Level\n  Preview sprite=Preview 1-1\n  Star\n  Star\n  Number \"1\"\n  Level Name \"Leaf\"\n", Type("show Level").Replace("\r", ""));
        Assert.Equal("Question", Shown("Question"));
        Assert.Equal("Previous Page (can't be clicked)", Shown("Previous Page"));

        Type("click Next Page", "wait 0.5");
        // Half a second slides the page to x -800, the last page, where Next Page is disabled.
        Assert.Equal(("Level Page at (-800.00, 0.00, 0.00)", "Next Page (can't be clicked)"), (Shown("Level Page"), Shown("Next Page")));

        Type("click Previous Page", "click Back To Worlds", "hover World", "down 0", "up 0", "click Next Page", "wait 0.5");
        Assert.Equal("Level Page at (-800.00, 0.00, 0.00)", Shown("Level Page"));
    }

    [Fact]
    public void ShopBuysWithEnoughCoinsAndOtherwiseSaysSo()
    {
        ToHome(250);
        Type("hover Shop Item 2", "wait 1");
        Assert.Equal("Decoration 3 sprite=Decoration 3 RGBA(1.000, 1.000, 1.000, 0.500)", Shown("Decoration 3"));

        Type("hover Coins", "click Open 2", "click Buy");
        // With 250 coins, buying item 2 opens the not-enough-coins text.
        Assert.Equal("No Coins Text \"Not enough coins\"", Shown("No Coins Text"));

        Type("click Close No Coins", "click Open 1", "click Buy", "wait 1");
        // Buying item 1 leaves 50 of 250 coins, a price of 200. Of the eight saved object flags,
        // only index 1 is set.
        Assert.Equal(("Coins \"50\"", "Decoration 2 sprite=Decoration 2"), (Shown("Coins"), Shown("Decoration 2")));
        Assert.Equal(new List<bool> { false, true, false, false, false, false, false, false }, Profile.GetObjectsState());
        Assert.Equal("Shop Item at (150.00, 0.00, 0.00)\n  Image sprite=Decoration 3", string.Join("\n", Type("show Shop Item 1").Trim().Split('\n')[0..2]).Replace("\r", ""));

        Type("click Next Shop Page", "wait 1");
        // One shop page slide moves the page to x -150.
        Assert.Equal("Shop Page at (-150.00, 0.00, 0.00)", Shown("Shop Page"));
        Type("click Back To Title");
        Assert.Equal(Scenes.Title, ScenesController.GetActiveSceneName());
    }

    [Fact]
    public void TheDueComicOpensOnceAndShowsItsFrames()
    {
        CreateFirstProfile("Ann");
        Type("click Play", "click Close Difficulty", "click Play");
        // The first Play after closing the difficulty window opens the comic at its first frame.
        Assert.Equal("Comic Text \"The owl finds an empty picture book.\"", Shown("Comic Text"));
        Assert.True(Game.AnyWindowActive);

        Type("click Next Frame");
        Assert.Equal(("Frame 2", "Comic Text \"Every page hides a picture in numbers.\""), (Shown("Frame 2"), Shown("Comic Text")));
        Type("click Next Frame", "click Next Frame");
        // Three Next Frame clicks destroy the comic, and a later Play does not bring it back.
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Comic 1(Clone)");

        Type("click Back To Title", "click Play");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Comic 1(Clone)");
    }

    [Fact]
    public void KeypadCheatsOnHomeChangeTheProfileAndReload()
    {
        string marker = Application.dataPath + "/Cheats";
        File.WriteAllText(marker, string.Empty);
        try
        {
            ToHome();
            Type("key Keypad0", "key Keypad2", "key Keypad3");
            // After these three keys, 1-2 is open, 1-1 has 3 stars, coins are 50000 and all eight
            // objects are owned.
            Assert.Equal((true, 3), ((bool)Profile.GetLevelState(1, 2)[0], (int)Profile.GetLevelState(1, 1)[1]));
            Assert.Equal(("Coins \"50000\"", 8), (Shown("Coins"), Profile.GetObjectsState().FindAll(state => state).Count));

            Type("key Keypad1", "wait 0.1", "hover World 1", "down 0", "up 0");
            // Keypad1 and a reload let World 1 open the Forest level select.
            Assert.Equal("Selected World \"Forest\"", Shown("Selected World"));

            Type("key Keypad9", "wait 0.1");
            Assert.Equal((Scenes.Title, false), (ScenesController.GetActiveSceneName(), Profile.HasProfiles()));
        }
        finally
        {
            File.Delete(marker);
        }
    }
}
