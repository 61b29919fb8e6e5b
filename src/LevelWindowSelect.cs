/*
 * A clickable tile for one level of the current world. Each time it is enabled, it reads the
 * level's open flag and star count from Profile and shows one of three looks. A level with stars
 * shows its preview image, name and earned stars; an open level without stars shows a question
 * icon; a locked level shows a lock. Hovering scales open tiles while no window is active, and a
 * click stores the level in Profile and loads gameplay.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelWindowSelect : WindowSelect
{
    [SerializeField] int levelNumber;

    [SerializeField] private bool open;
    [SerializeField] private int starsCount;

    [SerializeField] TextMeshProUGUI levelNumberText;

    [SerializeField] Image levelImage;

    [SerializeField] GameObject levelImageObject;
    [SerializeField] GameObject questionIconObject;
    [SerializeField] GameObject lockIconObject;

    [SerializeField] List<GameObject> starsObject;

    [SerializeField] TextMeshProUGUI levelNameText;

    public int LevelNumber { get => levelNumber; set => levelNumber = value; }

    public bool Open { get => open; set => open = value; }
    public int StarsCount { get => starsCount; set => starsCount = value; }

    public TextMeshProUGUI LevelNumberText { get => levelNumberText; set => levelNumberText = value; }

    public Image LevelImage { get => levelImage; set => levelImage = value; }

    public GameObject LevelImageObject { get => levelImageObject; set => levelImageObject = value; }
    public GameObject QuestionIconObject { get => questionIconObject; set => questionIconObject = value; }
    public GameObject LockIconObject { get => lockIconObject; set => lockIconObject = value; }
    public List<GameObject> StarsObject { get => starsObject; set => starsObject = value; }
    public TextMeshProUGUI LevelNameText { get => levelNameText; set => levelNameText = value; }

    private void OnEnable()
    {
        // The state list is expected to hold the open flag at index 0 and the star count at index
        // 1; any other types make the casts throw.
        List<object> levelState = Profile.GetLevelState(Profile.CurrentWorld, LevelNumber);
        Initialize((bool)levelState[0], (int)levelState[1]);
    }

    private void OnDisable()
    {
        // Resets the scale so a tile hidden in the middle of a hover does not come back enlarged.
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void Initialize(bool open, int starsCount)
    {
        Open = open;
        StarsCount = starsCount;

        LevelNumberText.text = LevelNumber.ToString();

        // Everything is hidden first, so each call shows only the elements of the chosen state.
        LevelImageObject.SetActive(false);
        for(int i = 0; i < StarsObject.Count; i++)
        {
            StarsObject[i].SetActive(false);
        }
        LockIconObject.SetActive(false);
        LevelNameText.gameObject.SetActive(false);
        QuestionIconObject.SetActive(false);

        // The preview sprite is loaded from Resources at "Level Preview/World {world}/Level
        // {level}"; if the asset is missing, the sprite is null.
        LevelImageObject.GetComponent<Image>().sprite = Resources.Load("Level Preview/World " + Profile.CurrentWorld + "/" + "Level " + LevelNumber.ToString(), typeof(Sprite)) as Sprite;

        LevelNameText.text = Localizator.GetText("world_" + Profile.CurrentWorld.ToString() + "_level_" + LevelNumber.ToString());

        if (Open == true)
        {
            if (StarsCount > 0)
            {
                LevelImageObject.SetActive(true);
                LevelNameText.gameObject.SetActive(true);

                // Shows the first StarsCount stars, for example 2 of 3; StarsCount must not exceed
                // StarsObject.Count.
                for (int i = 0; i < StarsCount; i++)
                {
                    StarsObject[i].SetActive(true);
                }
            }
            else
            {
                QuestionIconObject.SetActive(true);
            }
        }
        else
        {
            LockIconObject.SetActive(true);
            LevelNameText.gameObject.SetActive(false);
        }
    }

    private void OnMouseEnter()
    {
        if(Game.AnyWindowActive == false)
        {
            if (Open == true)
            {
                StartCoroutine(Scale());
            }
        }
    }

    private void OnMouseExit()
    {
        // This path does not check for open windows, so a tile that was scaled before a window
        // opened still starts the Normalize coroutine.
        if (Open == true)
        {
            StartCoroutine(Normalize());
        }
    }

    private void OnMouseUp()
    {
        if (Game.AnyWindowActive == false)
        {
            if (Open == true)
            {
                AudioController.PlaySound(AudioKey.Hit);

                // CurrentLevel is set before the scene load so gameplay starts on this level.
                Profile.CurrentLevel = LevelNumber;

                ScenesController.LoadSceneAsync(Scenes.Gameplay);
            }
        }
    }
}
