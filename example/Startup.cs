using UnityEngine;
using UnityEngine.SceneManagement;
using static Build;

/// <summary>
/// Does the Unity player's part: registers the scenes and the assets, then loads Loader.
/// </summary>
public static class Startup
{
    /// <summary>Counts that match Data/Resources/Levels.</summary>
    public const int Worlds = 2, Levels = 12, Objects = 8, Comics = 2;

    /// <summary>Loader, then Title, then the frame in which the create window fills in its default name.</summary>
    public static void Boot(Commands commands)
    {
        GameplaySettings settings = ScriptableObject.CreateInstance<GameplaySettings>();
        settings.WorldsCount = Worlds;
        settings.LevelsCount = Levels;
        settings.MaximumStarsCount = Levels * 3;
        settings.ObjectsCount = Objects;
        settings.ComicsCount = Comics;

        // Prefabs sit under an inactive holder that is kept, so only their copies run.
        GameObject prefabs = Make("Prefabs", null, false);
        Object.DontDestroyOnLoad(prefabs);
        GameObject pause = Make("Pause Window", prefabs);
        WindowPause window = Add<WindowPause>(pause);
        Text("Pause Text", pause, "||");
        Button("Close Pause", pause, window, "Destroy");
        Resources.Register("Pause Window", pause);
        Resources.Register("Cursor", new Texture2D(32, 32) { name = "Cursor" });
        Resources.Register("Cursor Cross Mode", new Texture2D(32, 32) { name = "Cursor Cross Mode" });

        for (int world = 1; world <= Worlds; world++)
            for (int level = 1; level <= Levels / Worlds; level++)
                Resources.Register("Level Preview/World " + world + "/Level " + level, Art("Preview " + world + "-" + level));

        Engine.RegisterScene("Loader", () => LoaderScene.Create(settings));
        Engine.RegisterScene(Scenes.Title, TitleScene.Create);
        Engine.RegisterScene(Scenes.Home, HomeScene.Create);
        Engine.RegisterScene(Scenes.Gameplay, GameplayScene.Create);
        SceneManager.LoadScene("Loader");
        for (int i = 0; i < 3; i++)
            commands.Frame();
    }
}
