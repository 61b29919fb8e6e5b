using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;

/// <summary>
/// Texts of the current language, read from the key/text pairs under
/// Resources/Localization/&lt;language&gt;/.
/// </summary>
public static class Localizator
{
    private static Dictionary<string, string> texts;

    public static void Initialize()
    {
        texts = new Dictionary<string, string>();

        foreach (string file in Directory.GetFiles(Application.dataPath + "/Resources/Localization/" + Game.Language + "/", "*.xml"))
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(file);

            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node is XmlElement text)
                {
                    texts[text.GetAttribute("key")] = text.InnerText;
                }
            }
        }
    }

    /// <summary>
    /// Returns the key itself when it has no text. Loads the texts on first use, since Options asks
    /// for texts before the loader calls Initialize.
    /// </summary>
    public static string GetText(string key)
    {
        if (texts == null)
        {
            Initialize();
        }

        return texts.TryGetValue(key, out string text) ? text : key;
    }

    /// <summary>
    /// Every match of pattern in the text is replaced by value, taken literally.
    /// </summary>
    public static string GetRegexText(string key, string pattern, string value)
    {
        return Regex.Replace(GetText(key), pattern, match => value);
    }
}
