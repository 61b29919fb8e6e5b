/*
 * Builds the Title scene: a TitleController on one root with the menu buttons, an exit
 * confirmation and a difficulty window, plus a logo, three parallax layers and a camera. Buttons
 * and toggles call TitleController methods by name. The controller receives its windows, toggles
 * and texts through the name–value pairs of Set.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The Title scene: TitleController with its windows, the logo, the parallax layers and the camera.
/// </summary>
public static class TitleScene
{
    public static void Create()
    {
        GameObject root = Make("Title");
        TitleController title = root.AddComponent<TitleController>();

        TextMeshProUGUI welcome = Text("Welcome Text", root);
        Button play = Button("Play", root, title, "Play");
        Button options = Button("Options", root, title, "EnableOptions");
        Button profiles = Button("Profiles", root, title, "EnableProfile");
        // Exit opens the exit window with true; Stay closes it with false through the same method.
        Button exit = Button("Exit", root, title, "EnableExitWindow", true);

        GameObject exitWindow = Window("Exit Window", root);
        TextMeshProUGUI exitQuestion = Text("Exit Question", exitWindow);
        Button yes = Button("Quit", exitWindow, title, "ExitGame");
        Button no = Button("Stay", exitWindow, title, "EnableExitWindow", false);

        // No button here opens the difficulty window; only its close button is wired.
        GameObject difficulty = Window("Difficulty Window", root);
        Toggle casual = Toggle("Casual", difficulty, title, "CasualModeValueChange");
        Toggle advanced = Toggle("Advanced", difficulty, title, "AdvancedModeValueChange");
        TextMeshProUGUI description = Text("Difficulty Description", difficulty);
        Button("Close Difficulty", difficulty, title, "EnableDifficultyWindow", false);

        Set(title, "exitWindow", exitWindow, "difficultyWindow", difficulty, "casualModeToggle", casual,
            "advancedModeToggle", advanced, "difficultyDiscriptionText", description, "welcomeText", welcome);

        GameObject logo = Make("Logo", root);
        // The logo list has a single "en" entry, and its Image is passed as currentImage.
        Add<Logo>(logo, "logos", new List<LogoObject> { new LogoObject { key = "en", image = Art("Logo en") } }, "currentImage", Add<Image>(logo));

        GameObject layers = Make("Layers", root);
        // The front layer gets the largest sensitivity and the mid layer the smallest: 0.08, then
        // 0.05 for the back, then 0.03.
        Add<TitleObjectMover>(layers, "backObject", Make("Back Layer", layers), "midObject", Make("Mid Layer", layers),
            "frontObject", Make("Front Layer", layers), "sensitivityBack", 0.05f, "sensitivityMid", 0.03f, "sensitivityFront", 0.08f,
            "enableBackMove", true, "enableMidMove", true, "enableFrontMove", true);

        Camera();
        // The casual and advanced labels reuse the options_ keys, so they read the same as in the
        // Options window.
        Localize(root, ("title_play_txt", Text("Label", play.gameObject)), ("title_options_txt", Text("Label", options.gameObject)),
            ("title_profiles_txt", Text("Label", profiles.gameObject)), ("title_exit_txt", Text("Label", exit.gameObject)),
            ("title_exit_question_txt", exitQuestion), ("title_quit_txt", Text("Label", yes.gameObject)), ("title_stay_txt", Text("Label", no.gameObject)),
            ("options_casual_txt", Text("Label", casual.gameObject)), ("options_advanced_txt", Text("Label", advanced.gameObject)));
    }
}
