/*
 * Tilts the head transform about the z axis as the mouse moves vertically. The accumulated tilt is
 * kept between -5 and 10.
 */
using UnityEngine;

public class OwlGameplay : MonoBehaviour
{
    [SerializeField]
    private Transform head;
    [SerializeField]
    private float sensitivity;

    [HideInInspector]
    private float moveY;
    [HideInInspector]
    private float moveX;

    public Transform Head
    {
        get { return head; }
        set { head = value; }
    }

    public float Sensitivity
    {
        get { return sensitivity; }
        set { sensitivity = value; }
    }

    public float MoveY
    {
        get { return moveY; }
        set { moveY = value; }
    }

    public float MoveX
    {
        get { return moveX; }
        set { moveX = value; }
    }

    private float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        // Example: 12 clamps to 10 and -7 clamps to -5.
        return Mathf.Clamp(angle, min, max);
    }

    private void Update()
    {
        // Moving the mouse up lowers MoveY. The sign is flipped again below, so the head's z angle
        // runs from -10 to 5.
        MoveY -= Input.GetAxis("Mouse Y") * Sensitivity;
        MoveY = ClampAngle(MoveY, -5, 10);

        // This sets the world rotation with x and y at zero, which replaces any other rotation the
        // head had.
        Head.rotation = Quaternion.Euler(0, 0, -MoveY);
    }
}
