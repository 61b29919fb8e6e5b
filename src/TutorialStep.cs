/*
 * Drives one tutorial step through events assigned in the Inspector, fired on enable, disable,
 * clicks on listed buttons, mouse releases, idle time, and completion of monitored grid cells. An
 * idle timer counts up each frame and is reset by each handled input and by enable or disable, so
 * NoActionEvent repeats every MaxNoActionTime seconds without input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class TutorialStep : MonoBehaviour
{
    [SerializeField] private List<Button> objects;
    [SerializeField] private float maxNoActionTime;
    [SerializeField] private float currentNoActionTime;
    [SerializeField] private List<Vector2> cellsToMonitor;
    [Space]
    [SerializeField] private UnityEvent awaken;
    [SerializeField] private UnityEvent starting;
    [SerializeField] private UnityEvent enabled;
    [SerializeField] private UnityEvent disabled;
    [SerializeField] private UnityEvent leftMouseButtonDown;
    [SerializeField] private UnityEvent rightMouseButtonDown;
    [SerializeField] private UnityEvent buttonEvent;
    [SerializeField] private UnityEvent noActionEvent;
    [SerializeField] private UnityEvent disableActionEvent;
    [SerializeField] private UnityEvent cellsDoneEvent;
    [SerializeField] private List<UnityEvent> otherEvents;

    public List<Button> Objects { get { return objects; } set { objects = value; } }
    public float MaxNoActionTime { get { return maxNoActionTime; } set { maxNoActionTime = value; } }
    public float CurrentNoActionTime { get { return currentNoActionTime; } set { currentNoActionTime = value; } }
    public List<Vector2> CellsToMonitor { get { return cellsToMonitor; } set { cellsToMonitor = value; } }

    public UnityEvent Awaken { get { return awaken; } set { awaken = value; } }
    private UnityEvent Starting { get { return starting; } set { starting = value; } }
    public UnityEvent Enabled { get { return enabled; } set { enabled = value; } }
    public UnityEvent Disabled { get { return disabled; } set { disabled = value; } }
    public UnityEvent LeftMouseButtonDown { get { return leftMouseButtonDown; } set { leftMouseButtonDown = value; } }
    public UnityEvent RightMouseButtonDown { get { return rightMouseButtonDown; } set { rightMouseButtonDown = value; } }
    public UnityEvent ButtonEvent { get { return buttonEvent; } set { buttonEvent = value; } }
    public UnityEvent NoActionEvent { get { return noActionEvent; } set { noActionEvent = value; } }
    public UnityEvent DisableActionEvent { get { return disableActionEvent; } set { disableActionEvent = value; } }
    public UnityEvent CellsDoneEvent { get { return cellsDoneEvent; } set { cellsDoneEvent = value; } }

    public List<UnityEvent> OtherEvents { get { return otherEvents; } set { otherEvents = value; } }

    public void Initialize()
    {
        for(int i = 0; i < Objects.Count; i++)
        {
            // Each call builds a delegate to ButtonEvent's Invoke; Finalize's RemoveListener
            // matches it by target and method, so removal works while ButtonEvent still refers to
            // the same event object.
            Objects[i].onClick.AddListener(ButtonEvent.Invoke);
        }
    }

    public void Finalize()
    {
        for(int i = 0; i < Objects.Count; i++)
        {
            Objects[i].onClick.RemoveListener(ButtonEvent.Invoke);
        }
    }

    /// <summary>
    /// Awake runs before OnEnable, so Awaken fires before the first Enabled.
    /// </summary>
    void Awake() { Awaken.Invoke(); CurrentNoActionTime = 0; }

    void Start()
    {        
        Starting.Invoke();

        CurrentNoActionTime = 0;
        // Start runs once per object and a coroutine stops when its object is deactivated, so a
        // step shown again after being hidden no longer monitors cells.
        if(CellsToMonitor.Count > 0) { StartCoroutine(Monitor()); }
    }

    void Update() 
    {
        CurrentNoActionTime += Time.deltaTime;
        // With MaxNoActionTime 5 and no input, the event fires at about 5 s, 10 s and so on; a
        // value of 0 or less fires it every frame.
        if(CurrentNoActionTime >= MaxNoActionTime) { NoActionEvent.Invoke(); CurrentNoActionTime = 0; }

        // Both checks use button release despite the event names, and only the left release is
        // handled in a frame where both buttons are released.
        if(Input.GetMouseButtonUp(0)) { LeftMouseButtonDown.Invoke(); DisableActionEvent.Invoke(); CurrentNoActionTime = 0; }
        else if(Input.GetMouseButtonUp(1)) { RightMouseButtonDown.Invoke(); DisableActionEvent.Invoke(); CurrentNoActionTime = 0; }
    }

    void OnEnable() { Initialize(); Enabled.Invoke(); DisableActionEvent.Invoke(); CurrentNoActionTime = 0; }    
    void OnDisable() { Finalize(); Disabled.Invoke(); DisableActionEvent.Invoke(); CurrentNoActionTime = 0; }

    public IEnumerator Monitor()
    {
        while(true)
        {
            int currentCount = 0;

            for(int i = 0; i < CellsToMonitor.Count; i++)
            {
                // Each entry's x is the first index and y the second into Cells, truncated to int;
                // (2.7, 1) reads Cells[2][1].
                if(GameplayController.Instance.Cells[(int)CellsToMonitor[i].x][(int)CellsToMonitor[i].y].IsDone) { currentCount ++; }   
            }

            // The break ends the loop, so CellsDoneEvent fires once; until then the count is
            // rebuilt from zero every frame.
            if(currentCount == CellsToMonitor.Count) { CellsDoneEvent.Invoke(); StopCoroutine(Monitor()); break; }

            yield return null;
        }
    }

    /// <summary>
    /// An out-of-range index is swallowed. In that case neither DisableActionEvent nor the timer
    /// reset runs.
    /// </summary>
    public void ActiveEvent(int value)
    {
        try { OtherEvents[value].Invoke(); DisableActionEvent.Invoke(); CurrentNoActionTime = 0;  }
        catch {}
    }
}
