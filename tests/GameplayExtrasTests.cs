/*
 * Each fact opens a level with ToLevel, then drives it by passing command strings to Type: clicks,
 * hovers, button down and up, key presses, focus changes, mouse moves and waits that advance time.
 * Results are read back from Engine.Objects, GameplayController.Instance,
 * TutorialController.Instance and Profile, and from the text that Shown, ShownCell and Type
 * return. Waits are placed after actions whose effect is delayed. Without them, assertions would
 * see the state before the delay ends. The two cheat-related facts create a Cheats file under
 * Application.dataPath and delete it in a finally block, so the file never outlives the fact.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Hints, rewards, menu, tutorial, pause, cheats, owl and object hider, typed into the start.
/// </summary>
public class GameplayExtrasTests : Play
{
    /// <summary>
    /// Colours here are written with components from 0 to 1 and an alpha of 255, the form the shown
    /// text also prints, as in RGBA(0.900, 0.800, 0.100, 255.000).
    /// </summary>
    static bool IsYellow(Cell cell) => cell.ColorImage.color == new Color(0.9f, 0.8f, 0.1f, 255f);

    [Fact]
    public void TheFirstHintFliesToACellOfTheColourAndCoolsDown()
    {
        ToLevel(1, 4);
        Type("click Hint 1");
        Assert.Contains(Engine.Objects, o => o.name == "Hint 1 Object(Clone)" && o.activeInHierarchy);
        Assert.StartsWith("Front fill=", Shown("Front"));

        // After one second exactly one cell on the whole board is yellow, so the hint paints a
        // single cell.
        Type("wait 1");
        Assert.Single(GameplayController.Instance.Cells.SelectMany(row => row), IsYellow);
        float fill = GameplayController.Instance.Hints[0].Front.fillAmount;
        GameplayController.Instance.ReduceHintsCooldownTime();
        // The precision of 3 compares after rounding to three decimals, so a fill of 0.8 must read
        // 0.4 after one reduction.
        Assert.Equal(fill / 2, GameplayController.Instance.Hints[0].Front.fillAmount, 3);

        AudioSource ready = Engine.Objects.First(o => o.name == "HintReady Sound").GetComponent<AudioSource>();
        Type("wait 6");
        // Six more seconds end the cooldown: the front image is hidden and the ready sound has
        // played exactly once.
        Assert.Equal((false, 1), (GameplayController.Instance.Hints[0].Front.gameObject.activeSelf, ready.PlayCount));
    }

    [Fact]
    public void TheSecondHintSolvesACellAndItsNeighboursOrIsCancelled()
    {
        ToLevel(1, 4);
        Type("click Hint 2", "click Cancel Hint");
        Assert.False(GameplayController.Instance.UseHint);
        Assert.Equal(HintType.Type_2, GameplayController.Instance.Hints[1].Type);

        // Hovering (1,3) with the hint armed puts the shadow on its neighbour (1,2) too, which
        // previews the area the hint covers.
        Type("click Hint 2", "hover " + Cell(1, 3));
        Assert.Contains("Mouse Shadow", ShownCell(1, 2));
        Type("down 0", "up 0", "wait 0.1");

        Assert.True(IsYellow(GameplayController.Instance.Cells[1][3]) && IsYellow(GameplayController.Instance.Cells[1][2]));
        Assert.Contains("Cross", ShownCell(0, 3));
        // The second line of the shown Hint 2 starts with a front fill, so this hint cools down
        // after use like the first.
        Assert.StartsWith("Front fill=", Type("show Hint 2").Split('\n')[1].Trim());
    }

    [Fact]
    public void PaintedCellsEarnCoinsWithPopUpsAndALongComboShowsAText()
    {
        ToLevel(1, 3);
        Stroke(0, (4, 0), (4, 2));
        // Painting cells (4,0) to (4,2) earns 5 coins and spawns one Bonus pop-up with the coin
        // sprite.
        Assert.Equal(("Level Coins \"5\"", "Bonus(Clone) at (69.80, -214.20, 0.00) sprite=Coins Bonus"), (Shown("Level Coins"), Shown("Bonus(Clone)")));

        Stroke(0, (4, 3), (4, 9));
        Stroke(0, (5, 1), (5, 8));
        string combo = Shown("Combo Text(Clone)");
        // The combo text is one of three phrases, so the check accepts any of them as the quoted
        // end of the shown line.
        Assert.Contains(new[] { "Great!", "Well done!", "Brilliant!" }, text => combo.EndsWith("\"" + text + "\""));

        // 2.5 seconds is enough for both pop-ups to be destroyed, not just hidden.
        Type("wait 2.5");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Bonus(Clone)" || o.name == "Combo Text(Clone)");
    }

    [Fact]
    public void TheMenuContinuesRestartsAndOpensOptionsAndTheBackgroundViewCloses()
    {
        ToLevel(1, 4);
        Type("click Menu");
        Assert.True(Game.AnyWindowActive);
        Type("click Continue");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Menu Window" && o.activeInHierarchy);

        GameplayController before = GameplayController.Instance;
        Type("click Menu", "click Restart", "wait 0.1");
        // Restart builds a new controller instance instead of resetting the old one.
        Assert.NotSame(before, GameplayController.Instance);
        Type("click Menu", "click Options");
        Assert.Equal("Music Volume =0.50", Shown("Music Volume"));
        Type("click Close Options", "click Continue", "click Background");
        Assert.Equal(("Back To Gameplay \"Click to go back to the picture\"", false), (Shown("Back To Gameplay"), GameplayController.Instance.GridMainObject.activeSelf));

        // A click anywhere while the background is shown brings the grid back.
        Type("down 0", "up 0");
        Assert.True(GameplayController.Instance.GridMainObject.activeSelf);
    }

    [Fact]
    public void TheFirstLevelTutorialGuidesTheFirstRowAndForgivesMistakes()
    {
        ToLevel(1, 1);
        Assert.Contains("The numbers tell", Shown("Step Text"));
        Type("click Next Step");

        // While the first step is active, a stroke on (1,0) leaves the cell unpainted, and the
        // stroke on (0,0) leaves the mistake count at 0.
        Stroke(0, (1, 0), (1, 0));
        Assert.DoesNotContain("Colour RGBA(0.200", ShownCell(1, 0));
        Stroke(0, (0, 0), (0, 0));
        Assert.Equal(0, GameplayController.Instance.MistakesCount);
        // Eight idle seconds make the third line of the Paint Step read Reminder.
        Type("wait 8");
        Assert.Equal("Reminder", Type("show Paint Step").Split('\n')[2].Trim());

        // Finishing (0,1) to (0,3) completes the first row and moves the tutorial on.
        Stroke(0, (0, 1), (0, 3));
        Assert.Contains("Finish the picture", Shown("Step Text"));
        Type("wait 1");
        Assert.Equal("Side Panel", Shown("Side Panel"));
        Type("click Got It");
        Assert.False(TutorialController.Instance.TutorialIsActive());
        Stroke(0, (1, 0), (1, 0));
        Assert.Contains("Colour RGBA(0.200", ShownCell(1, 0));
    }

    [Fact]
    public void SkippingEndsTheTutorialAndTheSecondLevelTeachesTheHint()
    {
        ToLevel(1, 1);
        Type("click Next Step", "click Skip Tutorial");
        Assert.False(TutorialController.Instance.TutorialIsActive());
        Stroke(0, (0, 0), (0, 0));
        // Once the tutorial is skipped, the same (0,0) stroke counts as one mistake, where it
        // counted none during the tutorial above.
        Assert.Equal(1, GameplayController.Instance.MistakesCount);

        Profile.OpenLevel(1, 2);
        Type("click Menu", "click Home", "hover Level 1", "down 0", "up 0", "wait 0.1");
        // The hint step arms the hint and disables the collider of cell (1,0), so only the taught
        // action is possible.
        Assert.Equal(("Hint Step", true, false), (TutorialController.Instance.CurrentPage.PageSteps[0].name, GameplayController.Instance.UseHint,
            GameplayController.Instance.Cells[1][0].Collider.enabled));
        Type("hover " + Cell(1, 2), "down 0", "up 0", "wait 0.1");
        Assert.Contains("Hints need time", Shown("Step Text"));
        Assert.True(GameplayController.Instance.Cells[1][0].Collider.enabled);
        Type("click Got It");
        Assert.False(TutorialController.Instance.TutorialIsActive());
    }

    [Fact]
    public void LosingFocusDuringALevelPausesTheMusicAndTheBoard()
    {
        ToLevel(1, 3);
        // Losing focus pauses the music, whose shown line loses its playing suffix, and makes the
        // board ignore strokes.
        Type("focus off");
        Assert.Equal("Music Track volume=0.50", Shown("Music Track"));

        Stroke(0, (4, 0), (4, 0));
        Assert.DoesNotContain("Colour RGBA(0.800", ShownCell(4, 0));

        Type("click Close Pause");
        Assert.Equal("Music Track volume=0.50 playing", Shown("Music Track"));
        Stroke(0, (4, 0), (4, 0));
        Assert.Contains("Colour RGBA(0.800", ShownCell(4, 0));
    }

    [Fact]
    public void KeypadCheatsInALevelPassItAddCoinsAndDeleteTheProfile()
    {
        string marker = Application.dataPath + "/Cheats";
        File.WriteAllText(marker, string.Empty);
        try
        {
            ToLevel(1, 4);
            // Keypad2 sets the coins to exactly 50000, not adding to them.
            Type("key Keypad2");
            Assert.Equal(50000, Profile.Coins);
            // Keypad0 passes the level with a Perfect rating after the six-second wait, and it
            // opens level 1-5.
            Type("key Keypad0", "wait 6");
            Assert.Equal("Quality \"Perfect\"", Shown("Quality"));
            Assert.True((bool)Profile.GetLevelState(1, 5)[0]);

            Type("key Keypad9", "wait 0.1");
            Assert.Equal((Scenes.Title, false), (ScenesController.GetActiveSceneName(), Profile.HasProfiles()));
        }
        finally
        {
            File.Delete(marker);
        }
    }

    [Fact]
    public void TheOwlHeadFollowsTheMouseAndTheSidePanelSlidesOnHover()
    {
        ToLevel(1, 4);
        // Moving the mouse from (0,0) to (0,30) turns the head by 3 on z.
        Type("move 0 0", "move 0 30");
        Assert.Equal("Head turned (0.00, 0.00, 3.00)", Shown("Head"));

        Type("hover Side Panel Hider", "wait 1");
        Assert.Equal("Side Panel", Shown("Side Panel"));
        Type("hover Grid", "wait 1.5");
        // After leaving the panel, 1.5 seconds slide it to x -200; without the at suffix it was at
        // rest on screen.
        Assert.Equal("Side Panel at (-200.00, 0.00, 0.00)", Shown("Side Panel"));
    }
}
