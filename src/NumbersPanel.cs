/*
 * Holds a serialized list of select-panel objects behind a property. It has no behaviour of its
 * own.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumbersPanel : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> selectPanels;

    public List<GameObject> SelectPanels
    {
        get { return selectPanels; }
        set { selectPanels = value; }
    }
}
