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
}
