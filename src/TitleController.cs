/*
 * Drives the title screen: Play either opens the difficulty picker or loads Home, other buttons
 * open the options, profile and exit windows, and two toggles set the difficulty mode on the
 * shared Options object. The handlers rely on Options.Instance and Profile already being set up,
 * and closing the difficulty window saves the options through Profile. Awake registers the static
 * instance and fills in the welcome greeting.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TitleController : MonoBehaviour 
{
  private static TitleController instance;

  [SerializeField] private GameObject exitWindow;
  [SerializeField] private GameObject difficultyWindow;
  [SerializeField] private Toggle casualModeToggle;
  [SerializeField] private Toggle advancedModeToggle;
  [SerializeField] private TextMeshProUGUI difficultyDiscriptionText;
  [SerializeField] private TextMeshProUGUI welcomeText;

  public static TitleController Instance { get { return instance; } set { instance = value; } }

  public GameObject ExitWindow { get { return exitWindow; } set { exitWindow = value; } }
  public GameObject DifficultyWindow { get { return difficultyWindow; } set { difficultyWindow = value; } }
  public Toggle CasualModeToggle { get { return casualModeToggle; } set { casualModeToggle = value; } }
  public Toggle AdvancedModeToggle { get { return advancedModeToggle; } set { advancedModeToggle = value; } }
  public TextMeshProUGUI DifficultyDiscriptionText { get { return difficultyDiscriptionText; } set { difficultyDiscriptionText = value; } }
  public TextMeshProUGUI WelcomeText { get { return welcomeText; } set { welcomeText = value; } }

  void Awake()
  {
    // The most recently awakened instance replaces any earlier one as the static reference.
    Instance = this;

    ResetWelcomeText();
  }

  /// <summary>
  /// With no difficulty chosen yet the difficulty window is offered first. Once one is chosen, Play goes straight to Home.
  /// </summary>
  public void Play()
  {
    if(Options.Instance.DifficultyMode == Difficulty.None)
    {
      EnableDifficultyWindow(true);
    }
    else { ScenesController.LoadSceneAsync(Scenes.Home); }    
  }

  public void EnableOptions()
  {
    Options.Instance.EnableOptionsWindow(true);
  }

  public void EnableProfile()
  {
    Profile.Instance.EnableProfilesWindow(true);
  }

  public void EnableExitWindow(bool value)
  {
    ExitWindow.SetActive(value);
  }

  /// <summary>
  /// Opening the window ticks only the casual toggle, and only when no difficulty is chosen yet, which makes Casual the mode.
  /// Closing it saves options.
  /// </summary>
  public void EnableDifficultyWindow(bool value)
  {
    if(value)
    {
      if(Options.Instance.DifficultyMode == Difficulty.None)
      {
        CasualModeToggle.isOn = true;
      }
    }
    else { Profile.SaveOptions(); }
      
    DifficultyWindow.SetActive(value);
  }

  public void CasualModeValueChange(bool value)
  {
    if(value)
    {
      Options.Instance.CasualModeValueChange(true);
      DifficultyDiscriptionText.text = Localizator.GetText("options_casual_discription_txt");
    }

    // If this handler is bound to the toggle's value change, setting isOn here fires the other
    // handler, which sets this toggle to the opposite value; that already matches its state, so
    // the chain stops after one hop and exactly one toggle stays on.
    AdvancedModeToggle.isOn = !value;
  }

  public void AdvancedModeValueChange(bool value)
  {
    if(value)
    {
      Options.Instance.AdvancedModeValueChange(true);
      DifficultyDiscriptionText.text = Localizator.GetText("options_advanced_discription_txt");
    }

    CasualModeToggle.isOn = !value;
  }

  public void ExitGame()
  {
    Application.Quit();
  }

  public void ResetWelcomeText()
  {
    // Rebuilds the greeting from the selected profile on each call, so it has to be called again
    // whenever the selection changes to stay current.
    WelcomeText.text = Localizator.GetRegexText("title_player_welcome_txt", "%s", Profile.SelectedProfile);
  }
}
