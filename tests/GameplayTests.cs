/*
 * Each fact opens a level with ToLevel, optionally at a given difficulty, and then works the
 * board. Strokes press button 0 to paint and button 1 to cross out, from one cell to another.
 * Commands are typed to navigate, and waits let the staged painting and the level-end screens
 * finish. Results are read as counts of active clones, and as shown text for cells, clues and
 * windows. State comes from GameplayController.Instance and Profile.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The board jobs, typed into the start.
/// </summary>
public class GameplayTests : Play
{
    /// <summary>
    /// Only objects active in the hierarchy count, so hidden or inactive clones are ignored.
    /// </summary>
    int Active(string name) => Engine.Objects.Count(o => o.name == name && o.activeInHierarchy);

    [Fact]
    public void OpeningALevelBuildsItsBoardAndBackOpensTheLevelSelect()
    {
        ToLevel(1, 3);

        Assert.Equal((Scenes.Gameplay, 1, 3), (ScenesController.GetActiveSceneName(), Profile.CurrentWorld, Profile.CurrentLevel));
        // Level 1-3 has 100 cells. Both panel counts minus 2 make 2, so four number panels are
        // active. It has no angle borders and no Left Border clone.
        Assert.Equal((100, 2, 4, 0), (Active("Cell(Clone)"), Active("Numbers Panel Up(Clone)") + Active("Numbers Panel Left(Clone)") - 2, Engine.Objects.Count(o => o.name.EndsWith("Angle Border(Clone)")), Active("Left Border(Clone)")));
        Assert.Contains("RGBA(0.800, 0.200, 0.200, 255.000)\n    Number(Clone) at (-310.00, 173.00, 0.00) \"2\"", Type("show Numbers Left").Replace("\r", ""));
        // Two enabled colour buttons mean this level uses two colours.
        Assert.Equal(2, GameplayController.Instance.ColorButtons.Count(b => b.CurrentButton.enabled));
        Assert.Contains("sprite=Cell Plain", ShownCell(4, 0));

        Type("hover " + Cell(2, 3));
        // Hovering (2,3) shades its whole row and column, reaching (2,9) and (9,3), but not the
        // diagonal cell (3,4).
        Assert.Contains("Select Shadow", ShownCell(2, 9));
        Assert.Contains("Select Shadow", ShownCell(9, 3));
        Assert.DoesNotContain("Select Shadow", ShownCell(3, 4));

        Type("click Menu", "click Home");
        Assert.Equal("Selected World \"Meadow\"", Shown("Selected World"));
    }

    [Fact]
    public void FifteenLinesGetInnerBordersAndTheChosenTexture()
    {
        ToLevel(1, 6);
        Type("click Menu", "click Options", "click Cell Texture 1", "click Close Options");

        // Level 1-6 has 150 cells and gets one Left and one Right Border, which the 100-cell level
        // does not.
        Assert.Equal((150, 1, 1), (Active("Cell(Clone)"), Active("Left Border(Clone)"), Active("Right Border(Clone)")));
        Assert.Contains("sprite=Cell Paper", ShownCell(0, 4));
    }

    [Fact]
    public void APaintStrokePreviewsNumbersThenPaintsInOrderAndAWrongColourIsAMistake()
    {
        ToLevel(1, 3);
        Type("hover " + Cell(4, 0), "down 0", "hover " + Cell(4, 3));
        // Holding from (4,0) to (4,3) previews the stroke length, 4 cells, on its last cell.
        Assert.Contains("Number \"4\"", ShownCell(4, 3));

        Type("up 0", "wait 0.02");
        // After 0.02 seconds only the first cell is painted; by 0.2 seconds the paint has reached
        // (4,3), so a stroke paints cell by cell over time.
        Assert.Contains("Colour RGBA(0.800, 0.200, 0.200, 255.000)", ShownCell(4, 0));
        Assert.DoesNotContain("Colour RGBA(0.800", ShownCell(4, 3));
        Type("wait 0.2");
        Assert.Contains("Colour RGBA(0.800, 0.200, 0.200, 255.000)", ShownCell(4, 3));

        Stroke(0, (2, 1), (2, 1));
        Assert.Equal(("Mistake\n  Cross", 1), (Type("show Mistake").Trim().Replace("\r", ""), GameplayController.Instance.MistakesCount));
    }

    [Fact]
    public void CrossingOutMarksEmptyCellsPunishesColouredOnesAndTheOtherButtonCancels()
    {
        ToLevel(1, 3);
        Stroke(1, (1, 3), (1, 6));
        Assert.Contains("Cross", ShownCell(1, 5));
        Assert.Equal(0, GameplayController.Instance.MistakesCount);

        // Crossing out (1,1), which belongs to the picture, costs a mistake and paints the cell in
        // its real colour instead.
        Stroke(1, (1, 1), (1, 1));
        Assert.Equal(1, GameplayController.Instance.MistakesCount);
        Assert.Contains("Colour RGBA(0.800, 0.200, 0.200, 255.000)", ShownCell(1, 1));

        // Pressing button 1 during a paint stroke cancels it, so (4,2) stays unpainted after both
        // buttons are released.
        Type("hover " + Cell(4, 0), "down 0", "hover " + Cell(4, 5), "down 1", "up 1", "up 0", "wait 0.2");
        Assert.DoesNotContain("Colour RGBA(0.800", ShownCell(4, 2));

        // Cross Mode makes button 0 cross out and swaps the cursor.
        Type("click Cross Mode");
        Stroke(0, (0, 0), (0, 2));
        Assert.Contains("Cross", ShownCell(0, 2));
        Assert.Equal("Cursor Cross Mode", Cursor.Current.name);
    }

    [Fact]
    public void CasualStrikesEachFinishedNumberAndFinishedLinesBlockTheirOtherCells()
    {
        ToLevel(1, 3, Difficulty.Casual);
        Stroke(0, (2, 2), (2, 3));

        // In Casual mode, finishing the two-cell block at (2,2)-(2,3) at once fades and strikes
        // its clue "2" at y 123.
        Assert.Contains("(-310.00, 123.00, 0.00) \"2\" RGBA(1.050, 0.450, 0.450, 0.550)\n      Strike", Type("show Numbers Left").Replace("\r", ""));
        Stroke(0, (1, 1), (1, 2));
        Stroke(0, (1, 7), (1, 8));
        // With both blocks of row 1 painted, its other cells such as (1,4) are crossed
        // automatically.
        Assert.Contains("Cross", ShownCell(1, 4));
    }

    [Fact]
    public void AdvancedStrikesALineOnlyWhenAllItsNumbersAreFinished()
    {
        ToLevel(1, 3, Difficulty.Advenced);
        Stroke(0, (1, 1), (1, 2));
        // In Advanced mode, finishing one of row 1's two blocks strikes neither clue yet.
        Assert.DoesNotContain("(-310.00, 173.00, 0.00) \"2\" RGBA(1.050, 0.450, 0.450, 0.550)", Type("show Numbers Left"));

        Stroke(0, (1, 7), (1, 8));
        string numbers = Type("show Numbers Left").Replace("\r", "");
        Assert.Contains("(-310.00, 173.00, 0.00) \"2\" RGBA(1.050, 0.450, 0.450, 0.550)\n      Strike", numbers);
        Assert.Contains("(-275.00, 173.00, 0.00) \"2\" RGBA(1.050, 0.450, 0.450, 0.550)\n      Strike", numbers);
    }

    [Fact]
    public void ColourButtonsSwitchTheCluesAndAFinishedColourMovesToTheNext()
    {
        ToLevel(1, 4);
        Type("click Colour 1");
        Assert.Equal(new Color(0.5f, 0.3f, 0.1f, 255f), GameplayController.Instance.CurrentColor);
        Assert.Contains("RGBA(0.500, 0.300, 0.100, 255.000)\n    Number(Clone)", Type("show Numbers Left").Replace("\r", ""));

        Type("click Colour 0");
        Stroke(0, (0, 2), (0, 2));
        Stroke(0, (1, 2), (1, 3));

        // Painting the three yellow cells finishes colour 0: its button shows Done, and the
        // current colour moves on to colour 1.
        Assert.Equal("Colour\n  Colour Image RGBA(0.900, 0.800, 0.100, 255.000)\n  Done", Type("show Colour").Trim().Replace("\r", ""));
        Assert.Equal(new Color(0.5f, 0.3f, 0.1f, 255f), GameplayController.Instance.CurrentColor);
        Assert.Equal("Animation Text \"Colour complete!\"", Shown("Animation Text"));
    }

    [Fact]
    public void MistakesPastTheMarkersOpenGameOverWithRestartAndHome()
    {
        ToLevel(1, 4);
        Type("click Colour 2");
        for (int column = 0; column < 4; column++)
            Stroke(1, (4, column), (4, column));

        // The loop crosses out four cells, but only three Cross markers appear under Mistake
        // before Game Over shows.
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "Cross" && o.transform.parent.name == "Mistake" && o.activeInHierarchy));
        Assert.Equal("Game Over Text \"Too many mistakes\"", Shown("Game Over Text"));

        Type("click Try Again", "wait 0.1");
        // Try Again resets the count to 0 and keeps level 4.
        Assert.Equal((0, 4), (GameplayController.Instance.MistakesCount, Profile.CurrentLevel));
        Type("click Menu", "click Home");
        Assert.Equal(Scenes.Home, ScenesController.GetActiveSceneName());
    }

    [Fact]
    public void CompletingALevelShowsStarsSavesCoinsAndOpensTheNext()
    {
        ToLevel(1, 4);
        Stroke(0, (0, 3), (0, 3));
        Stroke(0, (0, 2), (0, 2));
        Stroke(0, (1, 2), (1, 3));
        Stroke(0, (2, 2), (2, 2));
        Stroke(0, (3, 0), (3, 4));
        Stroke(0, (4, 0), (4, 4));
        Type("wait 6");

        // This run rates Very good with two active stars. The saved state stores the stars at
        // index 1 and the next level's open flag at index 0.
        Assert.Equal(("Quality \"Very good\"", 2), (Shown("Quality"), Active("Star")));
        Assert.Equal(2, (int)Profile.GetLevelState(1, 4)[1]);
        Assert.True((bool)Profile.GetLevelState(1, 5)[0]);
        // The saved total equals the coins earned on this level and is above zero.
        Assert.Equal(GameplayController.Instance.CoinsOnLevel, Profile.Coins);
        Assert.True(Profile.Coins > 0);

        Type("click Next", "wait 0.1");
        // Next opens level 5, which has 25 cells.
        Assert.Equal((Scenes.Gameplay, 5, 25), (ScenesController.GetActiveSceneName(), Profile.CurrentLevel, Active("Cell(Clone)")));
    }

    [Fact]
    public void FinishingTheLastLevelOfAWorldReturnsToItsLastLevelPage()
    {
        ToLevel(1, 6);
        // PassLevel finishes the level without strokes; 1-6 is the last level of world 1 here.
        GameplayController.Instance.PassLevel();
        Type("wait 6", "click Next", "wait 0.1");

        Assert.Equal((Scenes.Home, 1), (ScenesController.GetActiveSceneName(), Profile.CurrentWorld));
        // Home opens on the world's last level page, scrolled to x -800, where Next Page cannot be
        // clicked.
        Assert.Equal(("Level Page at (-800.00, 0.00, 0.00)", "Next Page (can't be clicked)"), (Shown("Level Page"), Shown("Next Page")));
    }
}
