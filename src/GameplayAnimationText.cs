/*
 * Single-use caption: it sets its text, plays the enable animation, then destroys its own
 * GameObject two seconds later.
 */
using UnityEngine;
using TMPro;

public class GameplayAnimationText : MonoBehaviour
{
    [SerializeField]
    private Animator gameplayAnimator;
    [SerializeField]
    private TextMeshProUGUI animationText;

    public Animator GameplayAnimator { get => gameplayAnimator; set => gameplayAnimator = value; }
    public TextMeshProUGUI AnimationText { get => animationText; set => animationText = value; }
    public void Initialize(string text)
    {
        AnimationText.text = text;
        GameplayAnimator.Play("Gameplay Text Enable");
        // Invoke finds the private Destroy method below by its name string, so renaming that
        // method would stop the removal.
        Invoke("Destroy", 2f);
    }

    private void Destroy()
    {
        Destroy(gameObject);
    }
}
