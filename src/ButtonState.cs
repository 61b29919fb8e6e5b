using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the Button on the same object clickable or not.
/// </summary>
public class ButtonState : MonoBehaviour
{
    public void Enabled()
    {
        GetComponent<Button>().interactable = true;
    }

    public void Disabled()
    {
        GetComponent<Button>().interactable = false;
    }
}
