using System;

/// <summary>
/// The start: builds the scenes from the game's classes and plays them from typed commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Commands commands = new Commands(Console.Out);
        Startup.Boot(commands);
        commands.Run(Console.In);
    }
}
