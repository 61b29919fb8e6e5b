/*
 * Shows a short-lived bonus popup: Initialize picks a sprite by type, shows the coin count only
 * for coin bonuses, and schedules the object's own removal after 1.5 seconds through Invoke.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BonusObject : MonoBehaviour
{
    [SerializeField]
    private Image objectImage;

    [SerializeField]
    private TMPro.TextMeshProUGUI coinsAmountText;

    [SerializeField]
    private Sprite hint1Sprite;

    [SerializeField]
    private Sprite hint2Sprite;	

    [SerializeField]
    private Sprite coinsSprite;

    [SerializeField]
    private Animator currentAnimator;

    public Image ObjectImage
    {
        get{ return objectImage; }
        set{ objectImage = value; }
    }

    public TMPro.TextMeshProUGUI CoinsAmountText
    {
        get{ return coinsAmountText; }
        set{ coinsAmountText = value; }
    }

    public Sprite Hint1Sprite
    {
        get{ return hint1Sprite; }
        set{ hint1Sprite = value; }
    }

    public Sprite Hint2Sprite
    {
        get{ return hint2Sprite; }
        set{ hint2Sprite = value; }
    }

    public Sprite CoinsSprite
    {
        get{ return coinsSprite; }
        set{ coinsSprite = value; }
    }

    public Animator CurrentAnimator
    {
        get{ return currentAnimator; }
        set{ currentAnimator = value; }
    }

    /// <summary>
    /// Type 1 picks one of the two hint sprites at random, and type 2 shows the coin sprite with
    /// coinsAmount as its text; any other type changes nothing and schedules no removal, so the
    /// popup stays.
    /// </summary>
    public void Initialize(int type, int coinsAmount)
    {
        if(type == 1)
        {
            // The integer overload of Range excludes its upper bound, so this yields 1 or 2, each
            // about half the time.
            if(UnityEngine.Random.Range(1,3) == 1)
            {
                ObjectImage.sprite = Hint1Sprite;
                CoinsAmountText.gameObject.SetActive(false);
                Invoke("Destroy", 1.5f);
            }
            else
            {
                ObjectImage.sprite = Hint2Sprite;
                CoinsAmountText.gameObject.SetActive(false);
                Invoke("Destroy", 1.5f);
            }
        }
        else if(type == 2)
        {
            ObjectImage.sprite = CoinsSprite;
            CoinsAmountText.gameObject.SetActive(true);
            CoinsAmountText.text = coinsAmount.ToString();
            Invoke("Destroy", 1.5f);
        }
    }

    /// <summary>
    /// Invoke finds this method by its string name, so renaming it stops the popup from ever being
    /// removed.
    /// </summary>
    private void Destroy()
    {
        Destroy(gameObject);
    }
}
