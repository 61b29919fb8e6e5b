/*
 * Runs a gameplay hint button with a cooldown. Use marks the hint as in use on GameplayController,
 * then acts on Type: it either sends a HintObject flying to a random unfinished cell of the
 * current colour, or opens the hint window. Disable starts the cooldown: it fills the Front
 * overlay and re-enables the component. Update then drains the overlay over CooldownTime seconds;
 * when it is empty, Update hides it, disables the component and plays a ready sound. Cancel clears
 * the in-use flag without starting a cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Hint : MonoBehaviour
{
    [SerializeField]
    private HintType type;
    [SerializeField]
    private float cooldownTime;
    [SerializeField]
    private Image front;
    [SerializeField]
    private GameObject hintWindow;

    [SerializeField]
    private GameObject hintObjectPrefab;
    [SerializeField]
    private GameObject hintObjectParent;
    [SerializeField]
    private Vector3 creatPosition;

    public HintType Type
    {
        get { return type; }
        set { type = value; }
    }

    public float CooldownTime
    {
        get { return cooldownTime; }
        set { cooldownTime = value; }
    }

    public Image Front
    {
        get { return front; }
        set { front = value; }
    }

    public GameObject HintWindow
    {
        get { return hintWindow; }
        set { hintWindow = value; }
    }

    public GameObject HintObjectPrefab
    {
        get { return hintObjectPrefab; }
        set { hintObjectPrefab = value; }
    }

    public GameObject HintObjectParent
    {
        get { return hintObjectParent; }
        set { hintObjectParent = value; }
    }

    public Vector3 CreatPosition
    {
        get { return creatPosition; }
        set { creatPosition = value; }
    }

    private void Update()
    {
        // Unity stops calling Update on a disabled component, so the enabled flag is what marks a
        // running cooldown, for Disable and ReduceCooldownTime as well.
        if (enabled)
        {
            // Image.fillAmount is clamped to 0..1, so the fill ends at exactly 0 and the equality
            // test below is reached. Example: CooldownTime 10 at 60 frames per second removes
            // about 0.00167 per frame and empties in about 10 seconds.
            Front.fillAmount -= (Time.deltaTime / CooldownTime);
            if (Front.fillAmount == 0)
            {
                Front.gameObject.SetActive(false);
                enabled = false;
                AudioController.PlaySound(AudioKey.HintReady);
            }
        }

    }

    public void Use()
    {
        // Both values are set before the type switch, so GameplayController knows which hint is
        // active even when Type_2 only opens the window.
        GameplayController.Instance.UseHint = true;
        GameplayController.Instance.CurrentHint = this;

        switch (Type)
        {
            case HintType.Type_1:
                List<Cell> collectedCellsForHint = new List<Cell>();

                // Scans every cell by line and column. It collects the cells whose colour matches
                // the current colour and that are not done yet.
                for (int i = 0; i < GameplayController.Instance.LinesCount; i++)
                {
                    for (int j = 0; j < GameplayController.Instance.ColomnsCount; j++)
                    {
                        if (GameplayController.Instance.Cells[i][j].MyColor == GameplayController.Instance.CurrentColor && !GameplayController.Instance.Cells[i][j].IsDone)
                        {
                            collectedCellsForHint.Add(GameplayController.Instance.Cells[i][j]);
                        }
                    }
                }

                // With no unfinished cell of the current colour left, the hint is called off.
                if (collectedCellsForHint.Count == 0)
                {
                    Cancel();
                    break;
                }

                // Random.Range with int bounds excludes the upper bound, so any unfinished cell of
                // the current colour can be picked.
                CreateHintObject(collectedCellsForHint[Random.Range(0, collectedCellsForHint.Count)]);
                // The cooldown starts as soon as the HintObject is launched; the HintObject then
                // finishes the hint when it reaches the cell.
                Disable();
                break;
            case HintType.Type_2:
                // For Type_2, UseHint stays true and no cooldown starts until Disable or Cancel is
                // called.
                HintWindow.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void CreateHintObject(Cell cell)
    {
        // The new object is placed under HintObjectParent at unit local scale and at
        // CreatPosition, then sent to the cell's world position.
        GameObject tempObj = Instantiate(HintObjectPrefab);
        tempObj.transform.SetParent(HintObjectParent.transform);
        tempObj.transform.localScale = new Vector3(1, 1, 1);
        tempObj.transform.localPosition = CreatPosition;
        tempObj.GetComponent<HintObject>().Initialize(cell.gameObject.transform.position, cell);
    }

    public void Cancel()
    {
        HintWindow.SetActive(false);
        GameplayController.Instance.UseHint = false;
    }

    public void Disable()
    {
        HintWindow.SetActive(false);
        // A full overlay together with enabled = true restarts the drain in Update.
        Front.fillAmount = 1;
        Front.gameObject.SetActive(true);
        enabled = true;
        GameplayController.Instance.UseHint = false;
    }

    public void ReduceCooldownTime()
    {
        if (enabled)
        {
            // Halving the remaining fill halves the remaining cooldown; for example, 0.6 left
            // becomes 0.3. Once the cooldown has ended and the component is disabled, this does
            // nothing.
            Front.fillAmount = (Front.fillAmount / 2);
        }
    }
}
