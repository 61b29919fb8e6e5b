/*
 * At startup shows at most one comic: Awake checks each ComicsSettings entry in list order and
 * instantiates the first whose Enable passes, placing it under Parent.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ComicsController : MonoBehaviour
{
    [SerializeField]
    private List<ComicsSettings> comicsSettings;

    [SerializeField]
    private GameObject parent;

    public List<ComicsSettings> ComicsSettings
    {
        get{ return comicsSettings; }
        set{ comicsSettings = value; }
    }

    public GameObject Parent
    {
        get{ return parent; }
        set{ parent = value; }
    }

    private void Awake()
    {
        for(int i = 0; i < ComicsSettings.Count; i++)
        {
            if(ComicsSettings[i].Enable())
            {
                Create(ComicsSettings[i].MainObject);
                break;
            }
        }
    }

    private void Create(GameObject prefab)
    {
        GameObject currentObject = Instantiate(prefab);
        // SetParent keeps the world transform by default, so scale and position are reset in local
        // space afterwards; the comic sits 90 units above the parent's origin.
        currentObject.transform.SetParent(Parent.transform);
        currentObject.transform.localScale = new Vector3(1, 1, 1);
        currentObject.transform.localPosition = new Vector3(0, 90, 0);
    }
}

[System.Serializable]
public class ComicsSettings
{
    [SerializeField]
    private int world;

    [SerializeField]
    private int level;

    [SerializeField]
    private GameObject mainObject;

    public int World
    {
        get{ return world; }
        set{ world = value; }
    }

    public int Level
    {
        get{ return level; }
        set{ level = value; }
    }

    public GameObject MainObject
    {
        get{ return mainObject; }
        set{ mainObject = value; }
    }

    /// <summary>
    /// True only when the entry's world and level equal the profile's maximum open world and
    /// maximum completed level and the stored comics state for Index - 1 is true. MainObject must
    /// carry a Comics component, or the access throws.
    /// </summary>
    public bool Enable()
    {
        return World == Profile.GetMaxOpenWorld() && Level == Profile.GetMaxCompleteLevel() && Profile.GetComicsState(MainObject.GetComponent<Comics>().Index - 1);
    }
}
