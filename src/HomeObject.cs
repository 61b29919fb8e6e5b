/*
 * Represents one buyable home decoration with two views: the MainObject placed in the home and the
 * ShopObject card shown while it is unbought. Enable switches the two views opposite each other.
 * HomeController calls Initialize on load and Reset after purchases to assign shop slots, and Open
 * passes this object to the controller's purchase window. Hovering previews the main object at
 * half opacity.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HomeObject : MonoBehaviour
{
    [SerializeField] private bool enable;
    [SerializeField] private int myIndex;
    [SerializeField] private int price;

    [SerializeField] private GameObject mainObject;
    [SerializeField] private GameObject shopObject;

    [SerializeField] private TextMeshProUGUI priceText;

    [SerializeField] private Image mainImage;
    [SerializeField] private Image shopImage;

    [SerializeField] private Vector3 finishPosition;

    /// <summary>
    /// Setting this also switches the views: true shows MainObject and hides ShopObject, and false
    /// does the reverse.
    /// </summary>
    public bool Enable
    {
        get => enable;
        set
        {
            enable = value;
            MainObject.SetActive(enable);
            ShopObject.SetActive(!enable);
        }
    }
    public int MyIndex { get => myIndex; set => myIndex = value; }
    public int Price { get => price; set => price = value; }

    public GameObject MainObject { get => mainObject; set => mainObject = value; }
    public GameObject ShopObject { get => shopObject; set => shopObject = value; }

    public TextMeshProUGUI PriceText { get => priceText; set => priceText = value; }

    public Image MainImage { get => mainImage; set => mainImage = value; }
    public Image ShopImage { get => shopImage; set => shopImage = value; }
    public Vector3 FinishPosition { get => finishPosition; set => finishPosition = value; }

    public void Initialize(bool value, int index)
    {
        Enable = value;

        PriceText.text = Price.ToString();

        // The slot index times the step is added to the start point; for example, start (0,0,0),
        // step (100,0,0) and index 2 give (200,0,0). Bought objects pass -1.
        FinishPosition = HomeController.Instance.StartPosition + HomeController.Instance.StepPosition * index;
        ShopObject.transform.localPosition = FinishPosition;

        if (Enable == false)
        {
            MainImage = MainObject.GetComponent<Image>();
            // The shop image comes from a child named "Image"; SuggestOpenObject later copies its
            // sprite.
            ShopImage = ShopObject.transform.Find("Image").GetComponent<Image>();
        }
    }

    public void Open() => HomeController.Instance.SuggestOpenObject(this);

    public void Reset(bool value, int index)
    {
        Enable = value;

        if (value == false)
        {
            // Stops any earlier slide so only one MoveToFinish moves the card at a time.
            StopAllCoroutines();

            FinishPosition = HomeController.Instance.StartPosition + HomeController.Instance.StepPosition * index;
            StartCoroutine(MoveToFinish());
        }
    }

    /// <summary>
    /// The preview appears only after the pointer stays for 0.75 seconds; MouseExit cancels it if
    /// the pointer leaves sooner.
    /// </summary>
    public void MouseEnter() => Invoke("Show", 0.75f);
    
    public void MouseExit()
    {
        CancelInvoke("Show");

        if(MainObject.activeInHierarchy == true)
        {
            if (MainImage != null)
                MainImage.color = new Color(1f, 1f, 1f, 1f);

            MainObject.SetActive(false);
        }
    }

    private void Show()
    {
        if (MainImage != null)
            MainImage.color = new Color(1f, 1f, 1f, 0.5f);

        MainObject.SetActive(true);
    }

    /// <summary>
    /// Turns on the Animator and picks a clip by whether the main object is already visible, for
    /// example from the hover preview.
    /// </summary>
    public void EnableAnimation()
    {
        Animator animator = MainObject.GetComponent<Animator>();

        animator.enabled = true;

        if (MainObject.activeInHierarchy == true)
        {
            animator.Play("Enable Active Object");
        }
        else
        {
            animator.Play("Enable Object");
        }
    }

    private IEnumerator MoveToFinish()
    {
        while (ShopObject.transform.localPosition != FinishPosition)
        {
            // Moves at most 5 units per frame; MoveTowards lands exactly on the target once it is
            // within reach, which ends the loop.
            ShopObject.transform.localPosition = Vector3.MoveTowards(ShopObject.transform.localPosition, FinishPosition, 5f);

            yield return null;
        }
    }
}
