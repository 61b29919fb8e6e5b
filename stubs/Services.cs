// A stand-in for the Unity engine, not the engine: input, time, screen, resources, logging, assets,
// the built-in components and the attributes that the scripts use. Audio and drawing are devices
// that are not rebuilt: they remember what they are told.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        F1,
        Keypad0,
        Keypad1,
        Keypad2,
        Keypad3,
        Keypad9
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Vector3 lastMousePosition;

        /// <summary>Set by the host, in pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        /// <summary>The mouse's move since the last frame, times 0.1.</summary>
        public static float GetAxis(string axisName) =>
            axisName == "Mouse X" ? (mousePosition.x - lastMousePosition.x) * 0.1f :
            axisName == "Mouse Y" ? (mousePosition.y - lastMousePosition.y) * 0.1f : 0f;

        /// <summary>host: a mouse button goes down (pressed) or up (released) for the next frame.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            held[button] = pressed;
            (pressed ? down : up)[button] = true;
        }

        /// <summary>host: a key pressed for the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
            keys.Clear();
            lastMousePosition = mousePosition;
        }

        internal static void Clear()
        {
            EndFrame();
            Array.Clear(held);
            mousePosition = lastMousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time => (float)Engine.time;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
        public static bool fullScreen { get; set; } = true;
    }

    public enum CursorMode
    {
        Auto,
        ForceSoftware
    }

    public static class Cursor
    {
        /// <summary>host: the texture last set, null for the system cursor.</summary>
        public static Texture2D Current { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Current = texture;
    }

    public static class Application
    {
        /// <summary>The folder Data beside the running program.</summary>
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");

        /// <summary>host: set once Quit is called.</summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>host: an asset such as a prefab, found by Load under that path.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        internal static void Clear() => assets.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>A registered asset, else a file under dataPath/Resources as a TextAsset, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (assets.TryGetValue(path, out Object asset))
                return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            string file = Path.Combine(Application.dataPath, "Resources", path);
            string directory = Path.GetDirectoryName(file);
            if (!Directory.Exists(directory))
                return null;
            foreach (string candidate in Directory.GetFiles(directory, Path.GetFileName(file) + ".*"))
                if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                    return new TextAsset(File.ReadAllText(candidate)) { name = Path.GetFileName(path) };
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Cloner.Create(typeof(T));
            Cloner.FillEmpty(instance, 0);
            return instance;
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public int width { get; }
        public int height { get; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, name = texture.name };
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    /// <summary>Reads a local file at once; a PNG's size comes from its header, the picture stays blank.</summary>
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            while (path.StartsWith("//"))
                path = path.Substring(1);
            byte[] bytes = File.ReadAllBytes(path);
            int width = 0, height = 0;
            if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            }
            texture = new Texture2D(width, height) { name = Path.GetFileNameWithoutExtension(path) };
        }

        public Texture2D texture { get; }

        /// <summary>The file was read whole when the request was made, so there is nothing to release.</summary>
        public void Dispose() { }
    }

    public class Animator : Behaviour
    {
        /// <summary>host: the state last played.</summary>
        public string playedState;

        public void Play(string stateName) => playedState = stateName;
    }

    /// <summary>A device stand-in: it keeps its volume and play state and makes no sound.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        [SerializeField] bool playing, paused;

        /// <summary>host: how many times Play was called.</summary>
        public int PlayCount { get; private set; }

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            playing = true;
            paused = false;
            PlayCount++;
        }

        public void Pause() => paused = true;
        public void UnPause() => paused = false;
    }

    public class Collider2D : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    [Serializable]
    public class GUIStyle
    {
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) => Console.WriteLine(text);
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
