/*
 * Shows or hides the assigned cross object through Enable and Disable. The component only switches
 * that object's active state.
 */
using UnityEngine;

public class Mistake : MonoBehaviour
{
    [SerializeField]
    private GameObject crossObject;

    public GameObject CrossObject
    {
        get { return crossObject; }
        set { crossObject = value; }
    }

    public void Enable()
    {
        CrossObject.SetActive(true);
    }

    public void Disable()
    {
        CrossObject.SetActive(false);
    }
}
