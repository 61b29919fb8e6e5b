/*
 * Scene singleton that shows a localized caption by setting its text and playing the Gameplay Text
 * Enable animation. The random caption picks one of three localized keys and never repeats the one
 * shown just before.
 */
using UnityEngine;
using TMPro;

public class GameplayAnimationController : MonoBehaviour
{
    private static GameplayAnimationController instance;

    [SerializeField]
    private Animator gameplayAnimator;
    [SerializeField]
    private TextMeshProUGUI animationText;
    [HideInInspector]
    private int lastRandomText;

    public static GameplayAnimationController Instance { get => instance; set => instance = value; }
    public Animator GameplayAnimator { get => gameplayAnimator; set => gameplayAnimator = value; }
    public TextMeshProUGUI AnimationText { get => animationText; set => animationText = value; }
    public int LastRandomText { get => lastRandomText; set => lastRandomText = value; }

    /// <summary>
    /// Instance is set here, so callers must not use it before this object's Awake has run.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    public void EnableAnimation(string text = "")
    {
        AnimationText.text = text;
        GameplayAnimator.Play("Gameplay Text Enable");
    }

    public void ColorCompliteAnimation()
    {
        EnableAnimation(Localizator.GetText("game_color_complete_txt"));
    }

    public void RandomAnimationText()
    {
        EnableAnimation(Localizator.GetText("game_animation_" + GetRandom() + "_txt"));
    }

    public void LevelCompleteAnimation()
    {
        EnableAnimation(Localizator.GetText("game_level_complite_txt"));
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so results are 1 to 3. A result equal
    /// to the last one is rolled again. LastRandomText starts at 0, so the first roll is always
    /// kept.
    /// </summary>
    public int GetRandom()
    {
        int rand = Random.Range(1, 4);

        if (rand == LastRandomText)
        {
            return GetRandom();          
        }

        LastRandomText = rand;
        return rand;
    }
}
