/*
 * Sets the camera's orthographic size once, in Awake, so that a configured design aspect ratio
 * keeps the same horizontal view width on the real screen. The serialized values are read only at
 * that moment, so changing them through the setters afterwards has no effect.
 */
using UnityEngine;

public class CameraNormolizer : MonoBehaviour
{
    [SerializeField]
    private Camera currentCamera;

    [SerializeField]
    private float orthographicSize;
    [SerializeField]
    private float widthAspectRatio;
    [SerializeField]
    private float heightAspectRatio;

    public Camera CurrentCamera
    {
        get { return currentCamera; }
    }

    public float OrthographicSize
    {
        get { return orthographicSize; }
        set { orthographicSize = value; }
    }

    public float WidthAspectRatio
    {
        get { return widthAspectRatio; }
        set { widthAspectRatio = value; }
    }

    public float HeightAspectRatio
    {
        get { return heightAspectRatio; }
        set { heightAspectRatio = value; }
    }

    private void Awake()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        // Example: width 9 and height 16 give 0.5625. With OrthographicSize 5 on a 1080x1920
        // screen, which has the same ratio, the size stays 5. On a 3:4 screen (0.75) the size
        // becomes 0.5625 * 5 / 0.75 = 3.75.
        float aspectRatio = widthAspectRatio / heightAspectRatio;

        CurrentCamera.orthographicSize = (aspectRatio * OrthographicSize) / (screenWidth / screenHeight);
    }
}
