using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the start does and types commands into it; what it prints is kept.
/// </summary>
public abstract class Play : Fresh
{
    readonly StringWriter output = new StringWriter();
    readonly Commands commands;
    protected bool Stopped;

    protected Play()
    {
        Random.InitState(7);
        commands = new Commands(output);
        System.Console.SetOut(output);
    }

    protected void Boot() => Startup.Boot(commands);

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Type(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines)
            Stopped |= !commands.Execute(line);
        Assert.Empty(Engine.Exceptions);
        return output.ToString();
    }

    /// <summary>The line that show prints for the first active object of that name.</summary>
    protected string Shown(string name) => Type("show " + name).Split('\n')[0].Trim();

    protected string Saved => File.ReadAllText(SaveFile);

    protected void CreateFirstProfile(string name)
    {
        Boot();
        Type("set Profile Name " + name, "click Create");
    }

    /// <summary>A new profile's first Play offers the difficulty (opening the window picks Casual); once chosen, Play goes Home.</summary>
    protected void ToHome(int coins = 0, Difficulty difficulty = Difficulty.Casual)
    {
        CreateFirstProfile("Ann");
        Profile.Coins = coins;
        Profile.Save("parameters");
        Type("click Play", difficulty == Difficulty.Advenced ? "click Advanced" : "wait 0", "click Close Difficulty", "click Play", "click Close Comic");
    }

    /// <summary>Opens a level from Home's level select in the given difficulty.</summary>
    protected void ToLevel(int world, int level, Difficulty difficulty = Difficulty.Casual)
    {
        ToHome(0, difficulty);
        Profile.OpenLevel(world, 1);
        Profile.OpenLevel(world, level);
        Type("hover World " + (world - 1), "down 0", "up 0", "hover Level " + (level - 1), "down 0", "up 0", "wait 0.1");
    }

    protected static string Cell(int row, int column) => "Cell(Clone) " + (row * GameplayController.Instance.ColomnsCount + column);

    /// <summary>A stroke from one cell to another with a mouse button, then time to paint it.</summary>
    protected void Stroke(int button, (int row, int column) from, (int row, int column) to)
    {
        Type("hover " + Cell(from.row, from.column), "down " + button, "hover " + Cell(to.row, to.column), "up " + button, "wait 0.3");
    }

    protected string ShownCell(int row, int column) => Type("show " + Cell(row, column)).Replace("\r", "");
}
