/// <summary>
/// The names are written to and parsed from the save file, so they must not change.
/// </summary>
public enum Difficulty
{
    None,
    Casual,
    Advenced
}
