/// <summary>
/// Type_1 solves one random cell of the current colour; Type_2 solves a chosen cell and its four
/// neighbours.
/// </summary>
public enum HintType
{
    Type_1,
    Type_2
}
