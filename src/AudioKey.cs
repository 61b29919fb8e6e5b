/// <summary>
/// Names the game's sounds; AudioController plays the source stored under each key.
/// </summary>
public enum AudioKey
{
    Hit,
    Click,
    Coin,
    Bonus,
    Mistake,
    Gameover,
    LevelComplete,
    ColorComplete,
    EnableObject,
    Hint1,
    Hint2,
    HintReady,
    Star1,
    Star2,
    Star3
}
