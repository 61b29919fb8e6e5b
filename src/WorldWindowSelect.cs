/*
 * A clickable tile for one world. Awake reads the world's unlocked state from Profile; locked
 * worlds show their lock objects and hide the name. Clicking an open tile while no window is
 * active sets Profile.CurrentWorld and tells HomeController to switch to level selection.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class WorldWindowSelect : WindowSelect
{
    [SerializeField] int worldNumber;

    [SerializeField] private bool open;

    [SerializeField] TextMeshProUGUI worldNameText;

    [SerializeField] List<GameObject> lockObjects;

    public int WorldNumber { get => worldNumber; set => worldNumber = value; }

    public bool Open { get => open; set => open = value; }

    public TextMeshProUGUI WorldNameText { get => worldNameText; set => worldNameText = value; }

    public List<GameObject> LockObjects { get => lockObjects; set => lockObjects = value; }

    /// <summary>
    /// Reads the state only in Awake, unlike level tiles, which refresh on enable, so a world
    /// unlocked while this tile exists stays locked until the tile is recreated.
    /// </summary>
    private void Awake()
    {
        Open = Profile.GetWorldState(WorldNumber);
        Initialize(Open);
    }

    private void OnDisable()
    {
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void Initialize(bool value)
    {
        for(int i = 0; i < LockObjects.Count; i++)
        {
            // Locks are shown exactly when the world is not open.
            LockObjects[i].SetActive(!value);
        }

        // install world name
        WorldNameText.text = Localizator.GetText("world_" + WorldNumber.ToString() + "_name");
        WorldNameText.gameObject.SetActive(value);
    }

    private void OnMouseEnter()
    {
        if (Game.AnyWindowActive == false)
        {
            if (Open == true)
            {
                StartCoroutine(Scale());
            }
        }
    }

    private void OnMouseExit()
    {
        if (Open == true)
        {
            StartCoroutine(Normalize());
        }
    }

    private void OnMouseUp()
    {
        if (Game.AnyWindowActive == false)
        {
            if (Open == true)
            {
                AudioController.PlaySound(AudioKey.Hit);

                // CurrentWorld must be set first, because EnableLevelSelect reads it for the title
                // and the level tiles read it when enabled.
                Profile.CurrentWorld = WorldNumber;

                HomeController.Instance.EnableLevelSelect(true);
            }
        }
    }
}
