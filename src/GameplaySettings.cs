/*
 * Stores a set of integer counts as a ScriptableObject asset, created from the Settings entry of
 * the asset create menu and edited in the Inspector. Each serialized field is wrapped by a public
 * property that reads and writes it with no range check, so zero or negative counts are accepted
 * as given.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameplaySettings", menuName = "Settings")]
public class GameplaySettings : ScriptableObject 
{
  [SerializeField] private int worldsCount;
  [SerializeField] private int levelsCount;
  [SerializeField] private int maximumStarsCount;
  [SerializeField] private int objectsCount;
  [SerializeField] private int comicsCount;

  public int WorldsCount { get {return worldsCount;} set { worldsCount = value; } }
  public int LevelsCount { get {return levelsCount;} set { levelsCount = value; } }
  public int MaximumStarsCount { get {return maximumStarsCount;} set { maximumStarsCount = value; } }
  public int ObjectsCount { get {return objectsCount;} set { objectsCount = value; } }
  public int ComicsCount { get {return comicsCount;} set { comicsCount = value; } }
}
