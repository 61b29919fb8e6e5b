/*
 * Gives the title screen a parallax effect: each frame, unless a window is open, the mouse
 * position is scaled and clamped into a target point for each of three layers, and each enabled
 * layer's local position steps toward its target. Sensitivities are step lengths per frame rather
 * than speeds per second, so the motion depends on frame rate.
 */
using UnityEngine;

public class TitleObjectMover : MonoBehaviour
{

   [SerializeField] private GameObject backObject;
   [SerializeField] private GameObject midObject;
   [SerializeField] private GameObject frontObject;

   [SerializeField] private float sensitivityBack;
   [SerializeField] private float sensitivityMid;
   [SerializeField] private float sensitivityFront;

    [SerializeField] private bool enableBackMove;
    [SerializeField] private bool enableMidMove;
    [SerializeField] private bool enableFrontMove;

    public GameObject BackObject { get {return backObject;} set{ backObject = value;} }
    public GameObject MidObject { get {return midObject;} set{ midObject = value;} }
    public GameObject FrontObject { get {return frontObject;} set{ frontObject = value;} }
        
    public float SensitivityBack { get {return sensitivityBack;} set{ sensitivityBack = value;} }
    public float SensitivityMid { get {return sensitivityMid;} set{ sensitivityMid = value;} }
    public float SensitivityFront { get {return sensitivityFront;} set{ sensitivityFront = value;} }
        
    public bool EnableBackMove { get {return enableBackMove;} set{ enableBackMove = value;} }
    public bool EnableMidMove { get {return enableMidMove;} set{ enableMidMove = value;} }
    public bool EnableFrontMove { get {return enableFrontMove;} set{ enableFrontMove = value;} }

    private float ClampX(float position, float min, float max)
    {
        // Maps pixels to units so the full screen width spans 4; x 960 on a 1920-wide screen gives
        // 2, which stays inside -3..3 for the back layer but is clamped to 1 for the middle layer.
        position = position / Screen.width * 4;
        return Mathf.Clamp(position, min, max);
    }

    private float ClampY(float position, float min, float max)
    {
        position = position / Screen.height * 4;
        return Mathf.Clamp(position, min, max);
    }

    void Update()
    {
        // While a window is open the layers freeze where they are rather than returning to centre.
        if(!Game.AnyWindowActive)
        {
            Vector3 vectorBackMove = new Vector3(ClampX(Input.mousePosition.x, -3, 3), ClampY(Input.mousePosition.y, -2.5f, 2.5f), 0);
            Vector3 vectorMidMove = new Vector3(ClampX(Input.mousePosition.x, -1, 1), ClampY(Input.mousePosition.y, -2f, 2f), 0);
            Vector3 vectorFrontMove = new Vector3(ClampX(Input.mousePosition.x, -3.5f, 3.5f), ClampY(Input.mousePosition.y, -0.5f, 1f), 0);

            if(EnableBackMove) { BackObject.transform.localPosition = Vector3.MoveTowards(BackObject.transform.localPosition, vectorBackMove, SensitivityBack); }
            if(EnableMidMove) { MidObject.transform.localPosition = Vector3.MoveTowards(MidObject.transform.localPosition, vectorMidMove, SensitivityMid); }
            // The front target is negated, so this layer moves opposite to the cursor, against the
            // other two layers.
            if(EnableFrontMove) { FrontObject.transform.localPosition = Vector3.MoveTowards(FrontObject.transform.localPosition, -vectorFrontMove, SensitivityFront); }
        }
    }
}
