/*
 * Gathers the name of an XML profile file, a folder path, and the element and attribute names for
 * that file's content. The names are Korean strings in protected constants, so subclasses can use
 * them directly, while other code reads them through the static read-only properties. Several
 * strings are repeated across different roles, so an element or attribute can only be told apart
 * by where it sits in the tree, not by its name alone.
 */
using UnityEngine;

public class ProfileConstant
{  
  /// <summary>
  /// Bare file name with no directory part; it has to be joined to a folder to form a full path.
  /// </summary>
  protected const string fileName = "Players.xml";
  /// <summary>
  /// Starts with a backslash and uses backslash separators, the Windows form; plain string
  /// concatenation onto a base folder keeps the separator, whereas Path.Combine on Windows treats a
  /// leading backslash as rooted and returns this path alone.
  /// </summary>
  protected const string pathPC = "\\SolvoLia\\Magic Wings";

  /// <summary>
  /// Same string as the player element name below, so the general element and each player element
  /// share one tag, and a lookup by this name alone matches both.
  /// </summary>
  protected const string generalNodeName = "플레이어"; //Player
  /// <summary>
  /// Attribute on the general element, distinct from the name attribute carried by each player
  /// element.
  /// </summary>
  protected const string selectPlayerAttributeName = "고르다"; //Select

  protected const string playerNodeName = "플레이어"; //Player
  protected const string playerNodeAttributeName = "이름"; //Name

  protected const string playerOptionsNodeName = "옵션"; //Options
  protected const string playerMusicVolumeAttributeName = "음악볼륨"; //MusicVolume
  protected const string playerSoundVolumeAttributeName = "사운드볼륨"; //SoundVolume
	protected const string playerEnableFullScreenAttributeName = "전체화면"; //EnableFullScreen
	protected const string playerEnableGameCursorAttributeName = "게임커서"; //EnableGameCursor
  protected const string playerDifficultyModeAttributeName = "난이도"; //DifficultyMode
  protected const string playerTextureSelectAttributeName = "텍스처선택"; //TextureSelect

  /// <summary>
  /// The comics element and the comics attribute use one string, so the same text appears both as a
  /// tag and as an attribute name.
  /// </summary>
  protected const string playerComicsNodeName = "지형도"; //COMICS
  protected const string playerComicsAttributeName = "지형도"; //COMICS
  protected const string playerComicsIndexAttributeName = "색인"; //Index
  protected const string playerComicsEnableAttributeName = "사용"; //Enable

  protected const string playerParametersNodeName = "플레이어매개변수"; //PlayerParameters
  protected const string playerCurrentWorldAttributeName = "현재세계"; //Current world
  protected const string playerCurrentLevelAttributeName = "현재레벨"; //Current level
  protected const string playerTutorialEnableAttributeName = "자습서사용"; //Tutorial enable
	protected const string playerCoinsCountAttributeName = "동전"; //Coins

  protected const string objectsNodeName = "사물"; //Objects
  protected const string objectNodeName = "목적"; //Object
  /// <summary>
  /// Same string as the level state attribute; the two differ only in which element carries them.
  /// </summary>
  protected const string objectStateAttributeName = "상태"; //State

  protected const string worldNodeName = "세계"; //World
  /// <summary>
  /// Same string as the level number attribute, so world and level numbers are distinguished by
  /// their element, not their attribute name.
  /// </summary>
  protected const string worldNumberAttributeName = "번호"; //Number

  protected const string levelNodeName = "수평"; //Level
  protected const string levelNumberAttributeName = "번호"; //Number
  protected const string levelStateAttributeName = "상태"; //State
  protected const string levelStarsCountAttributeName = "별"; //Stars

  /// <summary>
  /// None of the static properties has a setter, so the names cannot be changed through this class
  /// at run time.
  /// </summary>
  public static string FileName { get {return fileName;} }
  public static string PathPC { get {return pathPC;} }

  public static string GeneralNodeName { get {return ProfileConstant.generalNodeName;} }
  public static string SelectPlayerAttributeName { get {return ProfileConstant.selectPlayerAttributeName;} }
  
  public static string PlayerNodeName { get {return ProfileConstant.playerNodeName;} }
  public static string PlayerNodeAttributeName { get {return ProfileConstant.playerNodeAttributeName;} }
	
	public static string PlayerOptionsNodeName { get {return ProfileConstant.playerOptionsNodeName;} }
	public static string PlayerMusicVolumeAttributeName { get {return ProfileConstant.playerMusicVolumeAttributeName;} }
	public static string PlayerSoundVolumeAttributeName { get {return ProfileConstant.playerSoundVolumeAttributeName;} }
	public static string PlayerEnableFullScreenAttributeName { get {return ProfileConstant.playerEnableFullScreenAttributeName;} }
	public static string PlayerEnableGameCursorAttributeName { get {return ProfileConstant.playerEnableGameCursorAttributeName;} }
	public static string PlayerDifficultyModeAttributeName { get {return ProfileConstant.playerDifficultyModeAttributeName;} }
	public static string PlayerTextureSelectAttributeName { get {return ProfileConstant.playerTextureSelectAttributeName;} }
	
	public static string PlayerComicsNodeName { get {return ProfileConstant.playerComicsNodeName;} }
	public static string PlayerComicsIndexAttributeName { get {return ProfileConstant.playerComicsIndexAttributeName;} }
	public static string PlayerComicsEnableAttributeName { get {return ProfileConstant.playerComicsEnableAttributeName;} }
	public static string PlayerComicsAttributeName { get {return ProfileConstant.playerComicsAttributeName;} }

	public static string PlayerParametersNodeName { get {return ProfileConstant.playerParametersNodeName;} }
	public static string PlayerCurrentWorldAttributeName { get {return ProfileConstant.playerCurrentWorldAttributeName;} }
	public static string PlayerCurrentLevelAttributeName { get {return ProfileConstant.playerCurrentLevelAttributeName;} }
	public static string PlayerTutorialEnableAttributeName { get {return ProfileConstant.playerTutorialEnableAttributeName;} }
	public static string PlayerCoinsCountAttributeName { get {return ProfileConstant.playerCoinsCountAttributeName;} }

  public static string ObjectsNodeName { get {return ProfileConstant.objectsNodeName;} }
  public static string ObjectNodeName { get {return ProfileConstant.objectNodeName;} }
  public static string ObjectStateAttributeName { get {return ProfileConstant.objectStateAttributeName;} }

  public static string WorldNodeName { get {return ProfileConstant.worldNodeName;} }
  public static string WorldNumberAttributeName { get {return ProfileConstant.worldNumberAttributeName;} }

  public static string LevelNodeName { get {return ProfileConstant.levelNodeName;} }
  public static string LevelNumberAttributeName { get {return ProfileConstant.levelNumberAttributeName;} }
  public static string LevelStateAttributeName { get {return ProfileConstant.levelStateAttributeName;} }
  public static string LevelStarsCountAttributeName { get {return ProfileConstant.levelStarsCountAttributeName;} }
}
