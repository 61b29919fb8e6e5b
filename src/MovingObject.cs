/*
 * Base mover. Move slides the object's local position toward FinishPosition by Speed units each
 * frame, waits one second after it arrives, then destroys the object. Speed is a step per frame,
 * so the travel time depends on the frame rate.
 */
using System.Collections;
using UnityEngine;

public class MovingObject : MonoBehaviour
{
    [SerializeField]
    private Vector3 finishPosition;
    [SerializeField]
    private float speed;

    public Vector3 FinishPosition
    {
        get { return finishPosition; }
        set { finishPosition = value; }
    }

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public IEnumerator Move()
    {
        while (gameObject.transform.localPosition != FinishPosition)
        {
            gameObject.transform.localPosition = Vector3.MoveTowards(gameObject.transform.localPosition, FinishPosition, Speed);
            yield return null;
        }
        yield return new WaitForSeconds(1);

        Destroy(gameObject);
    }
}
