using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The Gameplay scene: GameplayController with the prefabs it builds the board from, the colour
/// buttons, hints, mistakes, windows, tutorial, owl and object hider.
/// </summary>
public static class GameplayScene
{
    public const int ColourButtons = 5;
    public const int MistakeMarkers = 3;

    public static void Create()
    {
        // The templates the controller is given are kept under their own root, not under Gameplay.
        GameObject prefabs = Make("Gameplay Prefabs", null, false);
        GameObject root = Make("Gameplay");
        GameplayController gameplay = root.AddComponent<GameplayController>();

        GameObject grid = Make("Grid", root);
        ((RectTransform)grid.transform).sizeDelta = new Vector2(500, 500);
        GameObject blackPanel = Make("Black Panel", grid, false);
        GameObject cells = Make("Cells", grid);
        GameObject numbersLeft = Make("Numbers Left", grid);
        GameObject numbersUp = Make("Numbers Up", grid);
        GameObject borders = Make("Borders", grid);
        GameObject panels = Make("Number Panels", grid);
        GameObject darkBack = Make("Dark Grid Back", root, false);

        GameObject gui = Make("GUI", root);
        List<ColorButton> colours = new List<ColorButton>();
        // Five colour buttons and three mistake markers. The lists reach the controller in this
        // order.
        for (int i = 0; i < ColourButtons; i++)
            colours.Add(CreateColourButton(gui));
        List<Mistake> mistakes = new List<Mistake>();
        for (int i = 0; i < MistakeMarkers; i++)
        {
            GameObject marker = Make("Mistake", gui);
            mistakes.Add(Add<Mistake>(marker, "crossObject", Make("Cross", marker, false)));
        }
        TextMeshProUGUI coins = Text("Level Coins", gui, "0");

        // Localisation pairs are gathered while parts are built and handed to Localize once, at
        // the end.
        List<(string, TextMeshProUGUI)> texts = new List<(string, TextMeshProUGUI)>();
        GameObject bonuses = Make("Bonuses", root);
        GameObject hints = Make("Hints", gui);
        List<Hint> hintList = new List<Hint>
        {
            CreateHint(hints, prefabs, bonuses, HintType.Type_1, texts),
            CreateHint(hints, prefabs, bonuses, HintType.Type_2, texts)
        };

        GameObject windows = Make("Windows", root);
        Finish finish = CreateFinish(windows);
        GameObject gameOver = Window("Game Over Window", windows);
        MenuWindow gameOverMenu = Add<MenuWindow>(gameOver);
        TextMeshProUGUI gameOverText = Text("Game Over Text", gameOver);
        Button("Try Again", gameOver, gameOverMenu, "Restart");
        Button("Give Up", gameOver, gameOverMenu, "ToHome");
        GameObject menu = Window("Menu Window", windows);
        MenuWindow menuWindow = Add<MenuWindow>(menu);
        // Handlers and fields are named by string, so "Contineu" and the other names must stay
        // spelled exactly as the target declares them. A mismatch only shows up at run time.
        Button("Continue", menu, menuWindow, "Contineu");
        Button("Restart", menu, menuWindow, "Restart");
        Button("Home", menu, menuWindow, "ToHome");
        Button("Options", menu, menuWindow, "EnableOptions");

        GameObject side = Make("Side Panel", gui);
        Button("Menu", side, menuWindow, "EnableMainWindow", true);
        Button("Background", side, gameplay, "EnableBackground", true);
        GameObject hider = Make("Side Panel Hider", root);
        Add<Collider2D>(hider);
        Add<ObjectHider>(hider, "mainObject", side, "activePosition", Vector3.zero, "disablePosition", new Vector3(-200, 0, 0));
        // The panel starts at the hider's disablePosition, (-200, 0, 0). If the two differ, the
        // panel starts away from either resting place.
        side.transform.localPosition = new Vector3(-200, 0, 0);
        TextMeshProUGUI backText = Text("Back To Gameplay", root, "", false);

        GameObject modes = Make("Mode Changer", root);
        Toggle cross = Toggle("Cross Mode", modes, gameplay, "EnableCrossMode");
        GameObject owl = Make("Owl", root);
        Add<OwlGameplay>(owl, "head", Make("Head", owl).transform, "sensitivity", 1f);
        GameObject comboTexts = Make("Animation Texts", root);
        GameObject animation = Make("Animation", root);
        Add<GameplayAnimationController>(animation, "gameplayAnimator", Add<Animator>(animation), "animationText", Text("Animation Text", animation));

        // The field names must match the controller's own, including "finis".
        Set(gameplay, "gridMainObject", grid, "guiPanelObject", gui, "windowsObject", windows, "backToGameplayTextObject", backText.gameObject,
            "blackPanel", blackPanel.transform, "cellPrefab", CreateCell(prefabs), "cellParent", cells, "numberPrefab", CreateNumber(prefabs),
            "numberParentLeft", numbersLeft, "numberParentUp", numbersUp, "bordersParent", borders,
            "numbersPanelUpPrefab", CreatePanel(prefabs, "Numbers Panel Up"), "numbersPanelLeftPrefab", CreatePanel(prefabs, "Numbers Panel Left"),
            "numbersPanelsParent", panels, "levelCompleteWindow", finish.gameObject, "cellSize", new Vector2(50, 50), "borderSize", new Vector2(10, 10),
            "startNumbersUpPanelPosition", new Vector2(0, 300), "numbersUpPanelStep", new Vector2(252, 0),
            "startNumbersLeftPanelPosition", new Vector2(-300, 0), "numbersLeftPanelStep", new Vector2(0, -252),
            "modeChangerObject", modes, "owlGameplayObject", owl, "bonusObjectPrefab", CreateBonus(prefabs), "bonusObjectParent", bonuses,
            "animationTextObjectPrefab", CreateAnimationText(prefabs), "animationTextObjectParent", comboTexts, "gameoverWindowObject", gameOver,
            "darkGridBack", darkBack, "finishPosition", new Vector3(0, 85, 0), "finishSize", new Vector3(0.4f, 0.4f, 0.4f), "finis", finish,
            "colorButtons", colours, "cellTextures", new List<Sprite> { Art("Cell Plain"), Art("Cell Paper"), Art("Cell Canvas") },
            "coinsOnLevelText", coins, "coinsAmount", 5, "hints", hintList, "mistakes", mistakes);
        // Each name yields a field and a prefab: "leftUpAngle" fills leftUpAngleBorderPrefab with
        // an object named "LeftUpAngle Border".
        foreach (string border in new[] { "leftUpAngle", "leftDownAngle", "rightUpAngle", "rightDownAngle", "left", "right", "up", "down" })
            Set(gameplay, border + "BorderPrefab", Make(char.ToUpper(border[0]) + border.Substring(1) + " Border", prefabs));

        GameObject tutorial = Make("Tutorial", root);
        TutorialController controller = tutorial.AddComponent<TutorialController>();
        // These are added before the tutorial pages, which append their step texts, so Localize
        // below receives every pair.
        texts.AddRange(new[] { ("game_over_txt", gameOverText), ("game_back_to_gameplay_txt", backText), ("game_cross_mode_txt", Text("Label", cross.gameObject)) });
        Set(controller, "pages", new List<TutorialPage> { CreatePaintingPage(tutorial, gameplay, controller, hider.GetComponent<ObjectHider>(), texts),
            CreateHintPage(tutorial, gameplay, hintList[1], texts) });

        // Camera and localisation come last, after every text above exists.
        Camera();
        Localize(root, texts.ToArray());
    }

    static ColorButton CreateColourButton(GameObject gui)
    {
        Button button = Button("Colour", gui, null, null);
        // This button is disabled as built. Its two listeners run in the order added: EnableColor,
        // then PlaySound.
        button.enabled = false;
        ColorButton colour = Add<ColorButton>(button.gameObject, "currentButton", button, "colorImage", Add<Image>(Make("Colour Image", button.gameObject)),
            "activeImage", Make("Active", button.gameObject), "doneImage", Make("Done", button.gameObject, false), "lockImage", Make("Lock", button.gameObject));
        button.onClick.AddPersistentListener(colour, "EnableColor");
        button.onClick.AddPersistentListener(colour, "PlaySound");
        return colour;
    }

    static GameObject CreateCell(GameObject prefabs)
    {
        GameObject cell = Make("Cell", prefabs);
        GameObject colour = Make("Colour", cell);
        TextMeshPro number = Add<TextMeshPro>(Make("Number", cell, false));
        Add<Cell>(cell, "collider", Add<Collider2D>(cell), "colorObject", colour, "colorImage", Add<SpriteRenderer>(colour),
            "mistakeObject", Make("Mistake", cell, false), "selectShadow", Make("Select Shadow", cell, false),
            "mouseEnterShadow", Make("Mouse Shadow", cell, false), "blockObject", Make("Cross", cell, false), "myNumber", number);
        return cell;
    }

    static GameObject CreateNumber(GameObject prefabs)
    {
        GameObject number = Make("Number", prefabs);
        GameObject strike = Make("Strike", number, false);
        Add<Animator>(strike);
        Add<Number>(number, "textValue", Add<TextMeshProUGUI>(number), "strikeImage", Add<Image>(strike));
        return number;
    }

    static GameObject CreatePanel(GameObject prefabs, string name)
    {
        GameObject panel = Make(name, prefabs);
        List<GameObject> selects = new List<GameObject>();
        // Five selection overlays per panel.
        for (int i = 0; i < 5; i++)
            selects.Add(Make("Select", panel, false));
        Add<NumbersPanel>(panel, "selectPanels", selects);
        return panel;
    }

    static GameObject CreateBonus(GameObject prefabs)
    {
        GameObject bonus = Make("Bonus", prefabs);
        Add<BonusObject>(bonus, "objectImage", Add<Image>(bonus), "coinsAmountText", Text("Bonus Coins", bonus), "hint1Sprite", Art("Hint 1 Bonus"),
            "hint2Sprite", Art("Hint 2 Bonus"), "coinsSprite", Art("Coins Bonus"), "currentAnimator", Add<Animator>(bonus));
        return bonus;
    }

    static GameObject CreateAnimationText(GameObject prefabs)
    {
        GameObject text = Make("Combo Text", prefabs);
        Add<GameplayAnimationText>(text, "gameplayAnimator", Add<Animator>(text), "animationText", Add<TextMeshProUGUI>(text));
        return text;
    }

    /// <summary>A hint starts ready: the component wakes up disabled, with its cooldown overlay hidden.</summary>
    static Hint CreateHint(GameObject parent, GameObject prefabs, GameObject flyParent, HintType type, List<(string, TextMeshProUGUI)> texts)
    {
        // Any type other than Type_1 is labelled 2.
        string number = type == HintType.Type_1 ? "1" : "2";
        Button button = Button("Hint " + number, parent, null, null);
        GameObject window = Make(button.name + " Window", parent, false);
        // The key is hint_1_txt or hint_2_txt.
        texts.Add(("hint_" + number + "_txt", Text("Hint Text", window)));
        GameObject flying = Make(button.name + " Object", prefabs);
        Add<Image>(flying);
        Add<HintObject>(flying, "speed", 40f);
        Hint hint = Add<Hint>(button.gameObject, "type", type, "cooldownTime", 10f, "front", Add<Image>(Make("Front", button.gameObject, false)),
            "hintWindow", window, "hintObjectPrefab", flying, "hintObjectParent", flyParent, "creatPosition", new Vector3(900, -400, 0));
        hint.enabled = false;
        button.onClick.AddPersistentListener(hint, "Use");
        // Only the second hint gets a Cancel button in its window.
        if (type == HintType.Type_2)
            Button("Cancel Hint", window, hint, "Cancel");
        return hint;
    }

    static Finish CreateFinish(GameObject windows)
    {
        GameObject window = Make("Finish Window", windows, false);
        List<GameObject> stars = new List<GameObject>();
        // Three stars per finish window.
        for (int i = 0; i < 3; i++)
            stars.Add(Make("Star", window, false));
        Finish finish = Add<Finish>(window, "stars", stars, "levelWindowNameText", Text("Quality", window), "levelNameText", Text("Level Name", window),
            "coinsCountText", Text("Finish Coins", window));
        Button("Next", window, finish, "NextLevel");
        return finish;
    }

    /// <summary>A step with its text and the buttons that raise its button event.</summary>
    static TutorialStep Step(TutorialPage page, int number, string name, float idle, List<(string, TextMeshProUGUI)> texts, params string[] buttons)
    {
        GameObject step = Make(name, page.gameObject, false);
        // The key uses PageLevel, so a page's level must be set before its steps are made: page 1,
        // step 2 gives tutorial_1_step_2_txt.
        texts.Add(("tutorial_" + page.PageLevel + "_step_" + number + "_txt", Text("Step Text", step)));
        List<Button> objects = new List<Button>();
        foreach (string button in buttons)
            objects.Add(Button(button, step, null, null));
        // idle is the number of seconds without action before NoActionEvent can fire.
        return Add<TutorialStep>(step, "objects", objects, "maxNoActionTime", idle);
    }

    /// <summary>World 1 level 1: a welcome, the first row to paint (only that row answers), a last word.</summary>
    static TutorialPage CreatePaintingPage(GameObject tutorial, GameplayController gameplay, TutorialController controller, ObjectHider hider, List<(string, TextMeshProUGUI)> texts)
    {
        TutorialPage page = Add<TutorialPage>(Make("Painting Tutorial", tutorial, false), "pageLevel", 1);
        Button("Skip Tutorial", page.gameObject, controller, "Skip");
        TutorialStep welcome = Step(page, 1, "Welcome Step", 30f, texts, "Next Step");
        // This step has no buttons. It moves on only through CellsDoneEvent, once the monitored
        // cells are done.
        TutorialStep paint = Step(page, 2, "Paint Step", 8f, texts);
        Set(paint, "cellsToMonitor", new List<Vector2> { new Vector2(0, 1), new Vector2(0, 2), new Vector2(0, 3) }, "otherEvents", new List<UnityEvent> { new UnityEvent() });
        TutorialStep done = Step(page, 3, "Done Step", 30f, texts, "Got It");
        welcome.ButtonEvent.AddPersistentListener(page, "NextStep");
        // While painting, only row 0 takes clicks. Leaving the step turns every cell back on.
        paint.Enabled.AddPersistentListener(gameplay, "DisableCellColiderByRows", 0);
        paint.Disabled.AddPersistentListener(gameplay, "EnableCellColider");
        paint.CellsDoneEvent.AddPersistentListener(page, "NextStep");
        // After idle time the first other event fires, and that event shows the Reminder.
        paint.NoActionEvent.AddPersistentListener(paint, "ActiveEvent", 0);
        paint.OtherEvents[0].AddPersistentListener(Make("Reminder", paint.gameObject, false), "SetActive", true);
        // The side panel is shown and hidden around the last step, with waits of 0.5 and 1.
        done.Enabled.AddPersistentListener(hider, "ActivedWithWaitTime", 0.5f);
        done.Disabled.AddPersistentListener(hider, "DisableWithWaitTime", 1f);
        done.ButtonEvent.AddPersistentListener(page, "NextStep");
        Set(page, "pageSteps", new List<TutorialStep> { welcome, paint, done });
        return page;
    }

    /// <summary>World 1 level 2: the second hint is armed for the middle column; AddToPaintStack moves the page on once it is used.</summary>
    static TutorialPage CreateHintPage(GameObject tutorial, GameplayController gameplay, Hint hint, List<(string, TextMeshProUGUI)> texts)
    {
        TutorialPage page = Add<TutorialPage>(Make("Hint Tutorial", tutorial, false), "pageLevel", 2);
        // Entering this step fires the hint itself and leaves only column 2 clickable.
        TutorialStep use = Step(page, 1, "Hint Step", 30f, texts);
        TutorialStep done = Step(page, 2, "Hint Done Step", 30f, texts, "Got It");
        use.Enabled.AddPersistentListener(hint, "Use");
        use.Enabled.AddPersistentListener(gameplay, "DisableCellColiderByColomns", 2);
        use.Disabled.AddPersistentListener(gameplay, "EnableCellColider");
        done.ButtonEvent.AddPersistentListener(page, "NextStep");
        Set(page, "pageSteps", new List<TutorialStep> { use, done });
        return page;
    }
}
