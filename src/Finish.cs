/*
 * Runs the level-finished window. Show turns the mistake count into a star rating, fills in the
 * coin, title and level texts, and starts a coroutine that reveals the stars one by one with a
 * sound. NextLevel either returns to the Home scene or reloads the current scene.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Finish : Window
{
    [SerializeField]
    private List<GameObject> stars;
    [SerializeField]
    private TextMeshProUGUI levelWindowNameText;
    [SerializeField]
    private TextMeshProUGUI levelNameText;
    [SerializeField]
    private TextMeshProUGUI coinsCountText;

    public List<GameObject> Stars { get => stars; set => stars = value; }
    public TextMeshProUGUI LevelWindowNameText { get => levelWindowNameText; set => levelWindowNameText = value; }
    public TextMeshProUGUI LevelNameText { get => levelNameText; set => levelNameText = value; }
    public TextMeshProUGUI CoinsCountText { get => coinsCountText; set => coinsCountText = value; }

    public void Show(int mistakes, int coins, int world, int level)
    {
        // Mistakes map to stars: 0 or fewer gives 3, 1 gives 2, and 2 or more gives 1, so a
        // finished level never shows 0 stars.
        int starsCount = 0;

        if (mistakes <= 0)
        {
            starsCount = 3;
        }
        else if(mistakes <= 1)
        {
            starsCount = 2;
        }
        else if (mistakes <= 2)
        {
            starsCount = 1;
        }
        else
        {
            starsCount = 1;
        }

        gameObject.SetActive(true);
        CoinsCountText.text = coins.ToString();
        // The coroutine is started after SetActive(true), since a coroutine cannot start on an
        // inactive object; the texts below are set at once, while the stars appear later.
        StartCoroutine(ShowStars(starsCount));
        // For example, 0 mistakes gives 3 stars and the key finish_quality_3_txt.
        LevelWindowNameText.text = Localizator.GetText("finish_quality_" + starsCount + "_txt");
        LevelNameText.text = Localizator.GetText("world_" + world + "_level_" + level);
    }

    public void NextLevel()
    {
        // When the current level is 1, the game returns Home with the last world selected and the
        // last-level page flagged. Otherwise it reloads the active scene.
        if (Profile.CurrentLevel == 1)
        {
            Profile.CurrentWorld = Profile.LastWorld;
            HomeController.EnableLastLevelPage = true;
            ScenesController.LoadSceneAsync(Scenes.Home);
        }
        else
        {
            ScenesController.LoadScene(ScenesController.GetActiveSceneName());
        }

        
    }

    /// <summary>
    /// Waits 1.25 s, then shows one star every 0.75 s, each with its own sound. Stars must hold at
    /// least starsCount entries.
    /// </summary>
    private IEnumerator ShowStars(int starsCount)
    {
        yield return new WaitForSeconds(1.25f);
        for (int i = 0; i < starsCount; i++)
        {
            switch (i)
            {
                case 0:
                    AudioController.PlaySound(AudioKey.Star1);
                    break;
                case 1:
                    AudioController.PlaySound(AudioKey.Star2);
                    break;
                case 2:
                    AudioController.PlaySound(AudioKey.Star3);
                    break;
            }

            Stars[i].SetActive(true);
            yield return new WaitForSeconds(0.75f);
        }
    }
}
