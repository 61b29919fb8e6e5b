using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The Home scene: world select, level select with pages, the shop of decorative objects and the
/// comics.
/// </summary>
public static class HomeScene
{
    public const int TilesPerPage = 3;
    public const int ShopSlots = 6;
    public static readonly Vector3 ShopStep = new Vector3(150, 0, 0);

    public static void Create()
    {
        GameObject prefabs = Make("Home Prefabs", null, false);
        GameObject root = Make("Home");
        HomeController home = root.AddComponent<HomeController>();

        TextMeshProUGUI coins = Text("Coins", root);
        Button options = Button("Options", root, home, "EnableOptions");
        Button back = Button("Back To Title", root, home, "BackToTitle");

        GameObject worlds = Make("World Select", root);
        // Worlds are numbered from 1. Tiles sit 400 apart, so world 3 is at x = 800.
        for (int i = 1; i <= Startup.Worlds; i++)
        {
            GameObject tile = Make("World", worlds);
            tile.transform.localPosition = new Vector3(400 * (i - 1), 0, 0);
            Add<Collider2D>(tile);
            Add<WorldWindowSelect>(tile, "worldNumber", i, "worldNameText", Text("World Name", tile),
                "lockObjects", new List<GameObject> { Make("Lock", tile) });
        }

        GameObject levels = Make("Level Select", root, false);
        TextMeshProUGUI worldName = Text("Selected World", levels);
        Button levelsBack = Button("Back To Worlds", levels, home, "EnableLevelSelect", false);
        // Two listeners run in order: hide level select, then show world select.
        levelsBack.onClick.AddPersistentListener(home, "EnableWorldSelect", true);
        GameObject page = Make("Level Page", levels);
        // Levels per world is an integer division, so any remainder gets no tile.
        for (int i = 1; i <= Startup.Levels / Startup.Worlds; i++)
            CreateLevelTile(page, i);
        // The page count rounds up: 10 tiles at 3 a page gives (10 + 2) / 3 = 4. The -800 step
        // mirrors the 800 that separates the tile pages.
        PagesSwitcher levelPages = Pages(levels, page, "Page", new Vector3(-800, 0, 0), (Startup.Levels / Startup.Worlds + TilesPerPage - 1) / TilesPerPage);

        GameObject shop = Make("Shop", root);
        GameObject shopPage = Make("Shop Page", shop);
        // The shop moves by -ShopStep, the same spacing the controller gets as stepPosition.
        PagesSwitcher shopPages = Pages(shop, shopPage, "Shop Page", -ShopStep, 0);
        GameObject room = Make("Room", root);
        List<HomeObject> objects = new List<HomeObject>();
        for (int i = 0; i < Startup.Objects; i++)
            objects.Add(CreateObject(room, shopPage, i));

        GameObject wantToBuy = Window("Want To Buy Window", root);
        TextMeshProUGUI question = Text("Buy Question", wantToBuy);
        Image wanted = Add<Image>(Make("Wanted Object", wantToBuy));
        Button buy = Button("Buy", wantToBuy, home, "OpenObject");
        // Keep Coins only closes the window.
        Button keep = Button("Keep Coins", wantToBuy, home, "EnableWantToBuyWindow", false);
        GameObject noCoins = Window("No Coins Window", root);
        TextMeshProUGUI noCoinsText = Text("No Coins Text", noCoins);
        Button("Close No Coins", noCoins, home, "EnableNoCoinsWindow", false);

        Set(home, "coinsText", coins, "objects", objects, "startPosition", Vector3.zero, "stepPosition", ShopStep,
            "noCoinsWindow", noCoins, "wantToBuyWindow", wantToBuy, "wantToBuyObjectImage", wanted,
            "worldSelectObject", worlds, "worldSelecedNameText", worldName, "levelSelectObject", levels,
            "levelPageSwitcher", levelPages, "shopPageSwitcher", shopPages, "shopPage", shopPage, "shopMainObject", shop);

        // The first comic is due on the first visit, the second once world 2 opens.
        Add<ComicsController>(Make("Comics", root), "parent", root, "comicsSettings", new List<ComicsSettings>
        {
            new ComicsSettings { World = 1, Level = 0, MainObject = CreateComic(prefabs, 1) },
            new ComicsSettings { World = 2, Level = 0, MainObject = CreateComic(prefabs, 2) }
        });

        Camera();
        Localize(root, ("home_options_txt", Text("Label", options.gameObject)), ("home_back_txt", Text("Label", back.gameObject)),
            ("home_worlds_txt", Text("Label", levelsBack.gameObject)), ("home_buy_question_txt", question),
            ("home_buy_txt", Text("Label", buy.gameObject)), ("home_keep_txt", Text("Label", keep.gameObject)),
            ("home_no_coins_txt", noCoinsText));
    }

    static PagesSwitcher Pages(GameObject holder, GameObject page, string name, Vector3 step, int maxPages)
    {
        ButtonState next = Add<ButtonState>(Button("Next " + name, holder, null, null).gameObject);
        ButtonState previous = Add<ButtonState>(Button("Previous " + name, holder, null, null).gameObject);
        PagesSwitcher switcher = Add<PagesSwitcher>(holder, "page", page, "maxPages", maxPages, "stepPagePosition", step,
            "speed", 100f, "nextPageButton", next, "previousPageButton", previous);
        next.GetComponent<Button>().onClick.AddPersistentListener(switcher, "NextPage");
        previous.GetComponent<Button>().onClick.AddPersistentListener(switcher, "PreviousPage");
        return switcher;
    }

    static void CreateLevelTile(GameObject page, int number)
    {
        GameObject tile = Make("Level", page);
        // Three tiles a page, 250 apart, with each page 800 further on: tile 4 lands at 0 + 800 =
        // 800, the first slot of page two.
        tile.transform.localPosition = new Vector3(250 * ((number - 1) % TilesPerPage) + 800 * ((number - 1) / TilesPerPage), 0, 0);
        Add<Collider2D>(tile);
        GameObject preview = Make("Preview", tile);
        List<GameObject> stars = new List<GameObject>();
        for (int i = 0; i < 3; i++)
            stars.Add(Make("Star", tile));
        Add<LevelWindowSelect>(tile, "levelNumber", number, "levelNumberText", Text("Number", tile), "levelImage", Add<Image>(preview),
            "levelImageObject", preview, "questionIconObject", Make("Question", tile), "lockIconObject", Make("Lock", tile),
            "starsObject", stars, "levelNameText", Text("Level Name", tile));
    }

    static HomeObject CreateObject(GameObject room, GameObject shopPage, int index)
    {
        GameObject main = Make("Decoration " + (index + 1), room);
        // Object and art names count from 1, while myIndex counts from 0.
        Add<Image>(main, "sprite", Art("Decoration " + (index + 1)));
        Add<Animator>(main);
        GameObject item = Make("Shop Item", shopPage);
        Add<Image>(Make("Image", item), "sprite", Art("Decoration " + (index + 1)));
        // The price rises by 100 per index: the first object costs 100, the sixth 600.
        HomeObject homeObject = Add<HomeObject>(Make("Home Object", room), "myIndex", index, "price", 100 * (index + 1),
            "mainObject", main, "shopObject", item, "priceText", Text("Price", item));
        Button("Open", item, homeObject, "Open");
        Add<Collider2D>(item);
        // Hovering the shop item is forwarded to the home object's MouseEnter and MouseExit.
        Add<MouseTarget>(item).Listen(homeObject, "MouseEnter", "MouseExit");
        return homeObject;
    }

    static GameObject CreateComic(GameObject prefabs, int index)
    {
        GameObject comic = Make("Comic " + index, prefabs);
        Comics comics = comic.AddComponent<Comics>();
        List<GameObject> frames = new List<GameObject>();
        for (int i = 1; i <= 3; i++)
            frames.Add(Make("Frame " + i, comic, false));
        Button("Next Frame", comic, comics, "NextFrame");
        Button("Close Comic", comic, comics, "Close");
        Set(comics, "index", index, "mainWindow", comic, "frames", frames, "comicsText", Text("Comic Text", comic));
        return comic;
    }
}
