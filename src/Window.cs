/*
 * Sets Game.AnyWindowActive to true on enable and again on every physics step, and sets it to
 * false on disable. Destroy removes the whole game object.
 */
using UnityEngine;

public class Window : MonoBehaviour
{
    private void OnEnable()
    {
        Game.AnyWindowActive = true;
    }

    private void OnDisable()
    {
        Game.AnyWindowActive = false;
    }

    private void FixedUpdate()
    {
        Game.AnyWindowActive = true;
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
