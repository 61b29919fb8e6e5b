/*
 * Binds one localization key to a TextMeshPro text: LocalizeText looks the key up in Localizator,
 * lowercases the result if ToLower is set, and writes it to the text.
 */
using TMPro;
using UnityEngine;

[System.Serializable]
public class LocalizationModule
{
    [SerializeField] private string key;
    [SerializeField] private TextMeshProUGUI localizableMeshText;
    [SerializeField] private bool toLower;

    public string Key { get => key; set => key = value; }
    public TextMeshProUGUI LocalizableMeshText { get => localizableMeshText; set => localizableMeshText = value; }
    public bool ToLower { get => toLower; set => toLower = value; }

    public void LocalizeText()
    {
        var text = Localizator.GetText(Key);

        if (ToLower == true)
            text = text.ToLower();

        // A missing text target is skipped after the lookup instead of throwing.
        if (LocalizableMeshText != null)
            LocalizableMeshText.SetText(text);
    }
}
