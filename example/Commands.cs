using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads the player's commands, one a line, and runs one frame after each.
/// </summary>
public class Commands
{
    /// <summary>
    /// Output goes to this writer only: command errors, unknown commands, scene changes and show
    /// listings.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// Holds the last scene name printed, so a scene is reported once per change and not on every
    /// frame.
    /// </summary>
    string scene = string.Empty;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>Runs every line until the input ends, quit is typed or the game quits.</summary>
    public void Run(TextReader input)
    {
        string line;
        // All the work is in the condition. The loop stops at the end of input or when Execute
        // returns false.
        while ((line = input.ReadLine()) != null && Execute(line))
        {
        }
    }

    /// <summary>Returns false once the game should stop.</summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame and keeps the loop going.
        if (words.Length == 0)
            return true;
        // Every command except quit and a blank line advances at least one frame, even when it
        // fails.
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "quit":
                    // Returns before any frame runs.
                    return false;
                case "click":
                    Click(Named(words, o => o.GetComponent<Button>() != null || o.GetComponent<Toggle>() != null, out _));
                    break;
                case "set":
                    GameObject field = Named(words, o => o.GetComponent<Slider>() != null || o.GetComponent<InputField>() != null, out string value);
                    SetValue(field, value);
                    break;
                case "hover":
                    Engine.MouseOver = Named(words, o => true, out _);
                    break;
                case "move":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    break;
                case "down":
                case "up":
                    Input.SetMouseButton(int.Parse(words[1]), words[0] == "down");
                    break;
                case "key":
                    // Key names match case-insensitively, so "key space" and "key Space" both
                    // work.
                    Input.PressKey(Enum.Parse<KeyCode>(words[1], true));
                    break;
                case "focus":
                    Engine.Focus(words[1] == "on");
                    break;
                case "wait":
                    // Seconds become whole frames, rounded up: wait 0.5 at a deltaTime of 0.02
                    // gives 25. The 1e-4 stops a float result such as 25.00001 from becoming 26.
                    // Zero or negative waits still run one frame.
                    frames = Math.Max(1, (int)Math.Ceiling(Number(words[1]) / Time.deltaTime - 1e-4));
                    break;
                case "show":
                    Show(words);
                    break;
                default:
                    output.WriteLine("Unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception exception) when (exception is not OutOfMemoryException)
        {
            // A missing argument or bad number lands here, so one wrong line doesn't end the run.
            // One level of wrapping is removed before the error is recorded and printed.
            Exception inner = exception.InnerException ?? exception;
            Engine.Exceptions.Add(inner);
            output.WriteLine(inner.GetType().Name + ": " + inner.Message);
        }
        // Stops early when the game asks to quit in the middle of a wait.
        for (int i = 0; i < frames && !Application.quitRequested; i++)
            Frame();
        return !Application.quitRequested;
    }

    /// <summary>Runs one frame and tells when the active scene changes.</summary>
    public void Frame()
    {
        Engine.Frame();
        string active = SceneManager.GetActiveScene().name;
        if (active != scene)
        {
            scene = active;
            output.WriteLine("Scene: " + scene);
        }
    }

    /// <summary>
    /// Parses with the invariant culture, so "0.5" reads the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// The object named by the longest run of words that names an active one; a number after the
    /// name picks the N-th, and what is left over is returned as the rest.
    /// </summary>
    static GameObject Named(string[] words, Func<GameObject, bool> match, out string rest)
    {
        // Tries the longest name first, so "Play Button" wins over "Play" when both are active.
        // end stays above 1, so the name always has at least one word.
        for (int end = words.Length; end > 1; end--)
        {
            string name = string.Join(' ', words[1..end]);
            // This test ignores the index; Find throws if the N-th match doesn't exist.
            if (!Engine.Objects.Any(o => o.name == name && o.activeInHierarchy && match(o)))
                continue;
            int index = 0;
            // A whole number right after the name picks the N-th match, counting from 0. Anything
            // else stays in the rest.
            if (end < words.Length && int.TryParse(words[end], out index))
                end++;
            rest = string.Join(' ', words[end..]);
            return Find(name, index, match);
        }
        throw new ArgumentException("No active " + string.Join(' ', words.Skip(1)));
    }

    /// <summary>The index-th active object of that name, in the order the objects were made.</summary>
    static GameObject Find(string name, int index, Func<GameObject, bool> match)
    {
        GameObject found = Engine.Objects.Where(o => o.name == name && o.activeInHierarchy && match(o)).ElementAtOrDefault(index);
        return found ?? throw new ArgumentException("No active " + name + (index > 0 ? " " + index : string.Empty));
    }

    void Click(GameObject target)
    {
        // A Button is tried before a Toggle when an object has both.
        Button button = target.GetComponent<Button>();
        Toggle toggle = target.GetComponent<Toggle>();
        // A disabled or non-interactable control is reported rather than thrown, so the script
        // goes on.
        if (button != null && button.enabled && button.interactable)
            button.onClick.Invoke();
        else if (toggle != null && toggle.enabled && toggle.interactable)
            toggle.isOn = !toggle.isOn;
        else
            output.WriteLine(target.name + " can't be clicked");
    }

    static void SetValue(GameObject target, string value)
    {
        // Only set calls this, and its match admits only objects with a Slider or an InputField,
        // so the else branch finds an InputField.
        if (target.GetComponent<Slider>() is Slider slider)
            slider.value = Number(value);
        else
            target.GetComponent<InputField>().text = value;
    }

    void Show(string[] words)
    {
        // Without a name, every active root is printed with its subtree.
        if (words.Length > 1)
            Print(Named(words, o => true, out _).transform, 0);
        else
            foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null && o.activeSelf).ToArray())
                Print(root.transform, 0);
    }

    void Print(Transform transform, int depth)
    {
        StringBuilder line = new StringBuilder(new string(' ', depth * 2) + transform.name);
        // Default values are left out to keep lines short: zero position, unit scale and no turn.
        if (transform.localPosition != Vector3.zero)
            line.Append(" at " + transform.localPosition);
        if (transform.localScale != Vector3.one)
            line.Append(" scale " + transform.localScale);
        // Rotation is the world rotation, unlike position and scale, which are local.
        if (transform.rotation.eulerAngles != Vector3.zero)
            line.Append(" turned " + transform.rotation.eulerAngles);
        foreach (Component component in transform.gameObject.GetComponents<Component>())
            Describe(component, line);
        output.WriteLine(line);
        // An inactive child is skipped together with its whole subtree.
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf)
                Print(child, depth + 1);
    }

    static void Describe(Component component, StringBuilder line)
    {
        // Only the first matching case applies to each component.
        switch (component)
        {
            case TMP_Text text:
                // Newlines are escaped so each object stays on one output line.
                line.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
                if (text.color != Color.white)
                    line.Append(" " + text.color);
                break;
            case Image image:
                if (image.sprite != null)
                    line.Append(" sprite=" + image.sprite.name);
                if (image.color != Color.white)
                    line.Append(" " + image.color);
                if (image.fillAmount < 1f)
                    line.Append(" fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                break;
            case SpriteRenderer renderer:
                line.Append(" " + renderer.color + (renderer.sprite != null ? " sprite=" + renderer.sprite.name : string.Empty));
                break;
            case Toggle toggle:
                line.Append(toggle.isOn ? " [on]" : " [off]");
                break;
            case Slider slider:
                line.Append(" =" + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
                break;
            case InputField field:
                line.Append(" [" + field.text + "]");
                break;
            case AudioSource source:
                line.Append(" volume=" + source.volume.ToString("0.00", CultureInfo.InvariantCulture) + (source.isPlaying ? " playing" : string.Empty));
                break;
            case Camera camera:
                line.Append(" size=" + camera.orthographicSize.ToString("0.00", CultureInfo.InvariantCulture));
                break;
            case Button button:
                if (!button.enabled || !button.interactable)
                    line.Append(" (can't be clicked)");
                break;
        }
    }
}
