/*
 * Shows the game logo on a UI Image for the current Game.Language. Start first takes the matching
 * sprite from the serialized list. LoadLogo then replaces it with gameLogo.png from that
 * language's localization folder under the data path, when that file exists. The loaded sprite is
 * kept in a static field, so later Logo instances reuse it without reading the file again.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[Serializable]
public class LogoObject
{
    public string key;
    public Sprite image;
}

public class Logo : MonoBehaviour
{
    private static Sprite currentLogo;

    [SerializeField]
    private List<LogoObject> logos;
    [SerializeField]
    private Image currentImage;

    public static Sprite CurrentLogo
    {
        get { return currentLogo; }
        set { currentLogo = value; }
    }

    public List<LogoObject> Logos
    {
        get { return logos; }
        set { logos = value; }
    }

    public Image CurrentImage
    {
        get { return currentImage; }
        set { currentImage = value; }
    }

    private void Start()
    {
        // The loop does not break, so if several entries share a key, the last one wins. If no
        // entry matches, the Image keeps the sprite it already had.
        for (int i = 0; i < Logos.Count; i++)
        {
            if (Logos[i].key == Game.Language)
            {
                CurrentImage.sprite = Logos[i].image;
            }
        }

        StartCoroutine(LoadLogo());
    }

    private IEnumerator LoadLogo()
    {
        // The cached sprite is used for whatever language is current, as long as one was loaded
        // earlier.
        if (CurrentLogo != null)
            CurrentImage.sprite = CurrentLogo;
        else
        {
            if (Directory.Exists(Application.dataPath + "/Resources/Localization/" + Game.Language + "/"))
            {
                WWW www;
                string path = Application.dataPath + "/Resources/Localization/" + Game.Language + "/gameLogo.png";

                if (File.Exists(path))
                {
                    www = new WWW("file:///" + path);
                    // The texture is read once the request has completed. Pivot is bottom-left at
                    // 10 pixels per unit.
                    yield return www;
                    CurrentLogo = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0), 10.0f);
                    CurrentImage.sprite = CurrentLogo;
                    www.Dispose();
                }
            }
        }
    }
}
