/*
 * On Start, applies localized text to every configured LocalizationModule in list order, so each
 * bound text element shows the translation of its key.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationController : MonoBehaviour
{
    [SerializeField] private List<LocalizationModule> localizationKeys;

    public List<LocalizationModule> LocalizationKeys { get => localizationKeys; set => localizationKeys = value; }

    private void Start()
    {
        for(int i = 0; i < LocalizationKeys.Count; i++)
        {
            LocalizationKeys[i].LocalizeText();
        }
    }
}
