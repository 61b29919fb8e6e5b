/*
 * Drives a UI number label tied to a colour and a list of cells. EnableNumber brightens the text
 * and hides the strike image. DisableNumber fades the text, shows the coloured strike image, and
 * switches that image's Animator off one second later. Done reports whether every linked cell is
 * finished.
 */
using TMPro;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Number : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI textValue;
    [SerializeField]
    private string myValue;
    [SerializeField]
    private Color myColor;
    [SerializeField]
    private Image strikeImage;
    [SerializeField]
    private List<Cell> cells;
    [SerializeField]
    private bool isEnable;

    public Number(string value, Color color)
    {
        MyValue = value;
        MyColor = color;
    }

    public Number(string value, Color color, List<Cell> cells)
    {
        MyValue = value;
        MyColor = color;
        Cells = cells;
    }

    public TextMeshProUGUI TextValue
    {
        get { return textValue; }
        set { textValue = value; }
    }

    public string MyValue
    {
        get { return myValue; }
        set { myValue = value; }
    }

    public Color MyColor
    {
        get { return myColor; }
        set
        {
            myColor = value;
            // Each channel is raised by 0.25 with no clamp here; for example, red 0.8 becomes
            // 1.05. Alpha is always 1. StrikeImage must be assigned before MyColor is set.
            StrikeImage.color = new Color(myColor.r + 0.25f, myColor.g + 0.25f, myColor.b + 0.25f, 1f);
        }
    }

    public Image StrikeImage
    {
        get { return strikeImage; }
        set { strikeImage = value; }
    }

    public List<Cell> Cells
    {
        get { return cells; }
        set { cells = value; }
    }

    public bool IsEnable
    {
        get { return isEnable; }
        set { isEnable = value; }
    }

    public void EnableNumber()
    {
        TextValue.color = new Color(MyColor.r + 0.4f, MyColor.g + 0.4f, MyColor.b + 0.4f);
        IsEnable = true;
        StrikeImage.gameObject.SetActive(false);
    }

    public void DisableNumber()
    {
        // Uses the same 0.25 lightening as the strike image, but at 0.55 alpha, so a disabled
        // number reads as faded.
        TextValue.color = new Color(MyColor.r + 0.25f, MyColor.g + 0.25f, MyColor.b + 0.25f, 0.55f);
        IsEnable = false;
        StrikeImage.gameObject.SetActive(true);
        // Invoke by name calls the private DisableAnimation one second after the strike image is
        // shown.
        Invoke("DisableAnimation", 1);
    }

    public void ResetNumber()
    {
        // Restores MyValue and the plain colour. It leaves IsEnable and the strike image as they
        // are.
        TextValue.text = MyValue;
        TextValue.color = MyColor;
    }

    public bool Done()
    {
        // An empty cell list counts as done, because 0 equals a count of 0.
        int tempDoneCount = 0;
        for (int i = 0; i < Cells.Count; i++)
        {
            if (Cells[i].IsDone)
                tempDoneCount += 1;
        }

        return (tempDoneCount == Cells.Count);
    }

    private void DisableAnimation()
    {
        StrikeImage.gameObject.GetComponent<Animator>().enabled = false;
    }
}
