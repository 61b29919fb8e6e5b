/*
 * Holds one shared float constant, a cell offset of 2, for other code.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Constants 
{
	public const float CellsOffset = 2f;
}
