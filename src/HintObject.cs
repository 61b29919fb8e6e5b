using System.Collections;
using UnityEngine;

public class HintObject : MovingObject
{
    [SerializeField]
    private Cell currentCell;
    [SerializeField]
    private Vector3 currentPosition;

    public Cell CurrentCell
    {
        get { return currentCell; }
        set { currentCell = value; }
    }

    public Vector3 CurrentPosition
    {
        get { return currentPosition; }
        set { currentPosition = value; }
    }

    /// <summary>
    /// Keeps this object's own z so the move stays on its layer and the loop's exact position
    /// comparison can end.
    /// </summary>
    public void Initialize(Vector3 poistion, Cell cell)
    {
        FinishPosition = new Vector3(poistion.x, poistion.y, transform.position.z);
        CurrentPosition = transform.position;
        CurrentCell = cell;
        StartCoroutine(Move());
    }

    /// <summary>
    /// Hides MovingObject.Move so that the flight uses world position and reveals the cell when it
    /// lands, where the base method moves in local position.
    /// </summary>
    public new IEnumerator Move()
    {
        while (gameObject.transform.position != FinishPosition)
        {
            // Speed is a distance per frame, not per second, so the flight time depends on frame
            // rate.
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, FinishPosition, Speed);
            yield return null;
        }

        // Hides the object first, then reveals the cell and resets the drawing state. It is
        // destroyed one second later; hiding it stops this coroutine, so the delay is Destroy's.
        gameObject.SetActive(false);
        AudioController.PlaySound(AudioKey.Hint1);
        CurrentCell.Hint();
        GameplayController.Instance.Drawing = false;
        GameplayController.Instance.CurrentDrawingType = DrawingType.None;
        GameplayController.Instance.ResetPaintStack();
        Destroy(gameObject, 1);
    }
}
