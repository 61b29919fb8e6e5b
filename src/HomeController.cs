/*
 * Drives the home scene: a shop of buyable home objects, the coin counter, and the switch between
 * world and level selection. On load it reads the bought flags from Profile and gives each
 * HomeObject either a shop slot index or -1. A purchase flips one flag, lays the shop out again
 * through ResetObjects, and then saves. HomeObject and WorldWindowSelect reach it through the
 * static Instance, and ObjectsState and Objects are parallel lists read with the same index.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HomeController : MonoBehaviour
{
    static HomeController instance;

    /// <summary>
    /// One-shot flag: if it is set before returning from gameplay, Awake jumps the level pager to
    /// its last page and then clears it.
    /// </summary>
    static bool enableLastLevelPage;

    [SerializeField] TextMeshProUGUI coinsText;

    /// <summary>
    /// True means bought; it needs at least as many entries as Objects, because both lists are read
    /// with the same index.
    /// </summary>
    [SerializeField] List<bool> objectsState;
    [SerializeField] List<HomeObject> objects;
    /// <summary>
    /// Shop slot n sits at StartPosition + StepPosition * n in the shop object's local space.
    /// </summary>
    [SerializeField] Vector3 startPosition;
    [SerializeField] Vector3 stepPosition;

    [SerializeField] GameObject noCoinsWindow;
    [SerializeField] GameObject wantToBuyWindow;
    [SerializeField] Image wantToBuyObjectImage;

    [SerializeField] GameObject worldSelectObject;
    [SerializeField] TextMeshProUGUI worldSelecedNameText;

    [SerializeField] GameObject levelSelectObject;
    [SerializeField] PagesSwitcher levelPageSwitcher;

    [SerializeField] PagesSwitcher shopPageSwitcher;
    [SerializeField] GameObject shopPage;
    [SerializeField] GameObject shopMainObject;

    /// <summary>
    /// Set by SuggestOpenObject and read by the parameterless OpenObject, so the suggestion must
    /// come first.
    /// </summary>
    [HideInInspector] HomeObject currentObjectToBuy;

    public static HomeController Instance { get => instance; set => instance = value; }
    public static bool EnableLastLevelPage { get => enableLastLevelPage; set => enableLastLevelPage = value; }
    public TextMeshProUGUI CoinsText { get => coinsText; set => coinsText = value; }

    public List<bool> ObjectsState { get => objectsState; set => objectsState = value; }
    public List<HomeObject> Objects { get => objects; set => objects = value; }
    public Vector3 StartPosition { get => startPosition; set => startPosition = value; }
    public Vector3 StepPosition { get => stepPosition; set => stepPosition = value; }

    public GameObject NoCoinsWindow { get => noCoinsWindow; set => noCoinsWindow = value; }
    public GameObject WantToBuyWindow { get => wantToBuyWindow; set => wantToBuyWindow = value; }
    public Image WantToBuyObjectImage { get => wantToBuyObjectImage; set => wantToBuyObjectImage = value; }

    public GameObject WorldSelectObject { get => worldSelectObject; set => worldSelectObject = value; }
    public TextMeshProUGUI WorldSelectedNameText { get => worldSelecedNameText; set => worldSelecedNameText = value; }

    public GameObject LevelSelectObject { get => levelSelectObject; set => levelSelectObject = value; }
    public PagesSwitcher LevelPageSwitcher { get => levelPageSwitcher; set => levelPageSwitcher = value; }

    public PagesSwitcher ShopPageSwitcher { get => shopPageSwitcher; set => shopPageSwitcher = value; }
    public GameObject ShopPage { get => shopPage; set => shopPage = value; }
    public GameObject ShopMainObject { get => shopMainObject; set => shopMainObject = value; }

    public HomeObject CurrentObjectToBuy { get => currentObjectToBuy; set => currentObjectToBuy = value; }

    private void Awake()
    {
        // Must come before LoadObjects, because each HomeObject.Initialize reads the slot
        // positions through Instance.
        Instance = this;

        // Puts the shop on its first page before LoadObjects calls SetPage.
        ShopPageSwitcher.CurrentPage = 0;

        ObjectsState = Profile.GetObjectsState();
        LoadObjects();

        ResetCoinsText();

        // Coming back from a level reopens level selection instead of the world list.
        if (ScenesController.LastActiveScene == Scenes.Gameplay)
        {
            EnableLevelSelect(true);
            
            if (EnableLastLevelPage)
            {
                LevelPageSwitcher.LastPage();
                EnableLastLevelPage = false;
            }
        }
    }

    /// <summary>
    /// Unbought objects get consecutive slot indices in list order and bought ones get -1; for
    /// example, states [true, false, false] give slots -1, 0, 1.
    /// </summary>
    public void LoadObjects()
    {
        int localIndex = 0;
        for (int i = 0; i < Objects.Count; i++)
        {
            if(ObjectsState[i] == false)
            {
                Objects[i].Initialize(ObjectsState[i], localIndex);
                localIndex++;
            }
            else
            {
                Objects[i].Initialize(ObjectsState[i], -1);
            }
        }

        // The page count is the number of unbought objects minus 5, so 8 unbought give MaxPages 3;
        // with none left, the whole shop is hidden.
        if(localIndex > 0)
        {
            ShopPageSwitcher.MaxPages = localIndex - 5;
            ShopPageSwitcher.SetPage();
        }
        else
        {
            ShopMainObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called after a purchase. It packs the remaining unbought objects into slots 0, 1, ... with a
    /// sliding move, and plays the enable animation and sound for any object that is now bought but
    /// still shown as unbought.
    /// </summary>
    public void ResetObjects()
    {
        int localIndex = 0;
        for (int i = 0; i < Objects.Count; i++)
        {
            if (ObjectsState[i] == false)
            {
                Objects[i].Reset(ObjectsState[i], localIndex);
                localIndex++;
            }
            else
            {
                if (Objects[i].Enable == false)
                {
                    // Runs before Initialize switches the object on, so EnableAnimation still sees
                    // whether the hover preview had the main object visible.
                    Objects[i].EnableAnimation();
                    AudioController.PlaySound(AudioKey.EnableObject);
                }

                Objects[i].Initialize(ObjectsState[i], -1);
            }
        }

        if(localIndex > 0)
        {
            ShopPageSwitcher.MaxPages = localIndex - 5;

            // Clamps the current page so removing an item cannot leave the pager past its new end;
            // for example, if MaxPages drops to 2, page 2 moves back to 1.
            if (ShopPageSwitcher.CurrentPage > ShopPageSwitcher.MaxPages - 1)
            {
                ShopPageSwitcher.CurrentPage = ShopPageSwitcher.MaxPages - 1;
                ShopPageSwitcher.SetPage();
            }
        }
        else
        {
            ShopMainObject.SetActive(false);
        }
    }

    public void SuggestOpenObject(HomeObject value)
    {
        CurrentObjectToBuy = value;
        WantToBuyObjectImage.sprite = value.ShopImage.sprite;

        EnableWantToBuyWindow(true);
    }

    public void OpenObject()
    {
        // A price equal to the balance is allowed and leaves 0 coins.
        if (Profile.Coins >= CurrentObjectToBuy.Price)
        {
            Profile.Coins -= CurrentObjectToBuy.Price;

            // MyIndex must equal the object's position in Objects, since it indexes the same state
            // list.
            ObjectsState[CurrentObjectToBuy.MyIndex] = true;

            // ResetObjects runs before the save, so the animation check still reads the old Enable
            // value; the save then stores both the object flags and the coin change.
            ResetObjects();

            Profile.SaveObjects(ObjectsState);
            Profile.Save("parameters");

            ResetCoinsText();

            EnableWantToBuyWindow(false);
        }
        else
        {
            EnableWantToBuyWindow(false);

            EnableNoCoinsWindow(true);
        }
    }

    /// <summary>
    /// Unlocks an object by index without checking or spending coins.
    /// </summary>
    public void OpenObject(int index)
    {
        ObjectsState[index] = true;

        ResetObjects();

        Profile.SaveObjects(ObjectsState);
        Profile.Save("parameters");

        ResetCoinsText();
    }

    public void ResetCoinsText() => CoinsText.text = Profile.Coins.ToString();

    public void EnableOptions() => Options.Instance.EnableOptionsWindow(true);

    public void EnableNoCoinsWindow(bool value) => NoCoinsWindow.SetActive(value);
    public void EnableWantToBuyWindow(bool value) => WantToBuyWindow.SetActive(value);

    public void EnableWorldSelect(bool value) => WorldSelectObject.SetActive(value);
    /// <summary>
    /// Shows level selection titled with the current world's localized name, or hides it. World
    /// selection always takes the opposite state, and the level pager is reset either way.
    /// </summary>
    public void EnableLevelSelect(bool value)
    {
        if (value == true)
        {
            WorldSelectedNameText.text = Localizator.GetText("world_" + Profile.CurrentWorld.ToString() + "_name");
        }

        LevelSelectObject.SetActive(value);

        LevelPageSwitcher.ResetPage();

        WorldSelectObject.SetActive(!value);
    }

    public void BackToTitle() => ScenesController.LoadSceneAsync(Scenes.Title);
}
