/// <summary>
/// Names of the scenes that scripts load.
/// </summary>
public class Scenes
{
    public const string Title = "Title";
    public const string Home = "Home";
    public const string Gameplay = "Gameplay";
}
