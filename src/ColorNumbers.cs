/*
 * Keeps one color's clue numbers, grouped by line index, and updates which numbers appear
 * finished. CheckNumbersLeft and CheckNumbersUp run the same per-group pass: first they re-enable
 * every number. Then they disable finished ones according to Options.Instance.DifficultyMode.
 * Finally, when this is GameplayController.Instance.CurrentColor and a group ends with every
 * number disabled, they block that group's cells that are not of the current color.
 * CheckNumbersLeft works on grid rows and CheckNumbersUp on grid columns. EnableNumbers and
 * DisableNumbers only show or hide the numbers' GameObjects.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorNumbers : MonoBehaviour
{
    [SerializeField]
    private Color myColor;
    [SerializeField]
    private bool isDone;
    /// <summary>
    /// The outer index is the row (or column) index used to address GameplayController cells; each
    /// inner list holds that line's clue numbers, and may be empty.
    /// </summary>
    [HideInInspector]
    private List<List<Number>> numbers = new List<List<Number>>();

    public ColorNumbers(Color color, List<List<Number>> numbers)
    {
        MyColor = color;
        Numbers = numbers;
    }

    public Color MyColor { get => myColor; set => myColor = value; }
    public List<List<Number>> Numbers { get => numbers; set => numbers = value; }
    public bool IsDone { get => isDone; set => isDone = value; }

    /// <summary>
    /// Row pass: group i of Numbers is matched to row i of the cell grid, so Numbers.Count must not
    /// exceed the grid's line count.
    /// </summary>
    public void CheckNumbersLeft()
    {
        for (int i = 0; i < Numbers.Count; i++)
        {
            for (int j = 0; j < Numbers[i].Count; j++)
            {
                Numbers[i][j].EnableNumber();
            }

            // Casual disables each finished number on its own; for example, in a group of 3 with 2
            // done, those 2 are disabled and 1 stays enabled.
            if (Options.Instance.DifficultyMode == Difficulty.Casual)
            {
                for (int j = 0; j < Numbers[i].Count; j++)
                {
                    if (Numbers[i][j].Done())
                    {
                        Numbers[i][j].DisableNumber();
                    }
                    else
                    {
                        Numbers[i][j].EnableNumber();
                    }
                }
            }
            else if (Options.Instance.DifficultyMode == Difficulty.Advenced)
            {
                // Advanced disables a group only when all of it is done; with 2 of 3 done,
                // completeCount is 2, not 3, so all three stay enabled. Any other difficulty
                // leaves the numbers as reset above.
                int completeCount = 0;
                for (int j = 0; j < Numbers[i].Count; j++)
                {
                    if (Numbers[i][j].Done())
                    {
                        completeCount++;
                    }                  
                }

                if(completeCount == Numbers[i].Count)
                {
                    for (int j = 0; j < Numbers[i].Count; j++)
                    {
                        Numbers[i][j].DisableNumber();
                    }
                }
            }

            // Reads IsEnable, which the steps above have just set, rather than Done(), so what
            // counts as finished depends on the difficulty rule.
            if (myColor == GameplayController.Instance.CurrentColor)
            {
                int numberIsDone = 0;
                for (int j = 0; j < Numbers[i].Count; j++)
                {
                    if (!Numbers[i][j].IsEnable)
                    {
                        numberIsDone += 1;
                    }
                }

                // The Count > 0 test stops a group with no numbers from counting as finished,
                // since 0 == 0 would otherwise block the whole line.
                if (numberIsDone == Numbers[i].Count && Numbers[i].Count > 0)
                {
                    // Walks across row i, blocking every cell not of the current color; cells of
                    // the current color are left untouched.
                    for (int j = 0; j < GameplayController.Instance.ColomnsCount; j++)
                    {
                        if (GameplayController.Instance.Cells[i][j].MyColor != GameplayController.Instance.CurrentColor)
                        {
                           GameplayController.Instance.Cells[i][j].EnableBlockCell();
                        }
                    }
                }
            } 
        }
    }

    /// <summary>
    /// Column pass: same steps as CheckNumbersLeft, but group i is matched to column i, and
    /// blocking walks down that column with Cells[j][i] for j below LinesCount.
    /// </summary>
    public void CheckNumbersUp()
    {
        for (int i = 0; i < Numbers.Count; i++)
        {
            for (int j = 0; j < Numbers[i].Count; j++)
            {
                Numbers[i][j].EnableNumber();
            }

            if (Options.Instance.DifficultyMode == Difficulty.Casual)
            {
                for (int j = 0; j < Numbers[i].Count; j++)
                {
                    if (Numbers[i][j].Done())
                    {
                        Numbers[i][j].DisableNumber();
                    }
                    else
                    {
                        Numbers[i][j].EnableNumber();
                    }
                }
            }
            else if (Options.Instance.DifficultyMode == Difficulty.Advenced)
            {
                int completeCount = 0;
                for (int j = 0; j < Numbers[i].Count; j++)
                {
                    if (Numbers[i][j].Done())
                    {
                        completeCount++;
                    }
                }

                if (completeCount == Numbers[i].Count)
                {
                    for (int j = 0; j < Numbers[i].Count; j++)
                    {
                        Numbers[i][j].DisableNumber();
                    }
                }
            }

            if (myColor == GameplayController.Instance.CurrentColor)
            {
                int numberIsDone = 0;
                for (int j = 0; j < Numbers[i].Count; j++)
                {
                    if (!Numbers[i][j].IsEnable)
                    {
                        numberIsDone += 1;
                    }
                }

                if (numberIsDone == Numbers[i].Count && Numbers[i].Count > 0)
                {
                    for (int j = 0; j < GameplayController.Instance.LinesCount; j++)
                    {
                        if (GameplayController.Instance.Cells[j][i].MyColor != GameplayController.Instance.CurrentColor)
                        {
                            GameplayController.Instance.Cells[j][i].EnableBlockCell();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only toggles visibility; it does not change IsEnable or any number's done state.
    /// </summary>
    public void EnableNumbers()
    {
        for (int i = 0; i < Numbers.Count; i++)
        {
            for (int j = 0; j < Numbers[i].Count; j++)
            {
                if (Numbers[i][j].gameObject != null)
                {
                    Numbers[i][j].gameObject.SetActive(true);
                }
                else
                {
                    Debug.Log("Missing game object");
                }
            }
        }
    }

    public void DisableNumbers()
    {
        for (int i = 0; i < Numbers.Count; i++)
        {
            for (int j = 0; j < Numbers[i].Count; j++)
            {
                if (Numbers[i][j].gameObject != null)
                {
                    Numbers[i][j].gameObject.SetActive(false);
                }
                else
                {
                    Debug.Log("Missing game object");
                }
            }
        }
    }
}
