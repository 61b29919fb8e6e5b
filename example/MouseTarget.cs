using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// What a scene's pointer event trigger does: the mouse entering and leaving the object calls the
/// handlers set here.
/// </summary>
public class MouseTarget : MonoBehaviour
{
    [SerializeField] private UnityEvent enter = new UnityEvent();
    [SerializeField] private UnityEvent exit = new UnityEvent();

    public void Listen(Object target, string onEnter, string onExit)
    {
        enter.AddPersistentListener(target, onEnter);
        exit.AddPersistentListener(target, onExit);
    }

    private void OnMouseEnter() => enter.Invoke();

    private void OnMouseExit() => exit.Invoke();
}
