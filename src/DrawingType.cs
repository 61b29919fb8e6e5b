/// <summary>
/// The kind of stroke in progress on the board.
/// </summary>
public enum DrawingType
{
    None,
    Paint,
    Cross
}
