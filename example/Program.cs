/*
 * Runs the game from text commands, one line at a time. Main subscribes to Application.quitting,
 * fixes the number culture, builds the scene and steps once. It then splits each input line into
 * words and hands them to Run. Run picks a command by the first word and acts on objects that Get
 * finds through Scene.Find. Point and Value turn the remaining words into coordinates and message
 * arguments. The quit flag is the only shared state; it stops both the read loop and a multi-frame
 * step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the game's scene, runs one frame, then plays it from commands read on standard
/// input until the input ends or the game quits.
/// </summary>
public static class Program
{
    /// <summary>
    /// Set only by the Application.quitting handler. It is checked before each line is read and
    /// before each frame of "step N", so a quit ends a batch and the session together.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        // Subscribed before the scene is built, so a quit raised while building or during the
        // first step already stops the loop.
        Application.quitting += () => quit = true;
        // Numbers read the same under any LANG; the UI culture still picks the language.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Build();
        Engine.Step();
        Console.WriteLine("Commands: step [N] | click NAME | send NAME METHOD [ARG] | key NAME | touch X Y [ui] | drag X Y | lift | hit NAME OTHER | overlap NAME OTHER | show NAME | list [PARENT]");
        string line;
        // ReadLine returns null when input ends, which ends the session even if the game never
        // quits.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so "click  Play" with two spaces still gives two words,
            // and a blank line gives none and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // Any failure in a command is printed as its type and message, and the next line is
            // still read. A missing word gives IndexOutOfRangeException, "step x" gives
            // FormatException, and an unknown name gives ArgumentException.
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "step":
                // "step" alone runs one frame and "step 5" runs five. "step 0" or a negative count
                // runs none.
                for (int i = w.Length > 1 ? int.Parse(w[1]) : 1; i > 0 && !quit; i--)
                {
                    Engine.Step();
                }
                break;
            case "click":
                Button button = Get(w[1]).GetComponent<Button>();
                // This rejects an object without a Button and a button whose object or any parent
                // is inactive. Nothing else is checked before the listeners are invoked directly.
                if (button == null || !button.gameObject.activeInHierarchy)
                {
                    throw new ArgumentException(w[1] + " is no active button");
                }
                button.onClick.Invoke();
                break;
            case "send":
                // With no fourth word the method receives no argument. "send A M 5" passes an int
                // 5 and "send A M on" passes the string "on".
                Get(w[1]).SendMessage(w[2], w.Length > 3 ? Value(w[3]) : null);
                break;
            case "key":
                // Enum.Parse is case-sensitive and throws on an unknown key name. Press and
                // release each get their own frame, so the key is down for exactly one step.
                KeyCode key = Enum.Parse<KeyCode>(w[1]);
                Engine.KeyDown(key);
                Engine.Step();
                Engine.KeyUp(key);
                Engine.Step();
                break;
            case "touch":
                // Only "touch" sets this flag. "drag" and "lift" keep whatever the last touch set.
                Engine.pointerOverUI = w.Length > 3 && w[3] == "ui";
                Engine.Touch(TouchPhase.Began, Point(w));
                break;
            case "drag":
                Engine.Touch(TouchPhase.Moved, Point(w));
                break;
            case "lift":
                // Lift takes no coordinates and ends at the current Input.mousePosition.
                Engine.Touch(TouchPhase.Ended, Input.mousePosition);
                break;
            case "hit":
            case "overlap":
                // "hit A B" sends OnTriggerEnter2D to A's scripts with B's collider, and "overlap"
                // sends OnTriggerStay2D. Only A is told, so B gets no matching call.
                Collider2D other = Get(w[2]).GetComponent<Collider2D>() ?? throw new ArgumentException(w[2] + " has no Collider2D");
                Get(w[1]).SendMessage(w[0] == "hit" ? "OnTriggerEnter2D" : "OnTriggerStay2D", other);
                break;
            case "show":
                Console.WriteLine(Show(Get(w[1])));
                break;
            case "list":
                // With a parent, every child is listed, inactive ones marked "(off)". Without one,
                // only objects active in the hierarchy are listed, so none of them can carry the
                // mark.
                Transform parent = w.Length > 1 ? Get(w[1]).transform : null;
                IEnumerable<GameObject> objects = parent != null
                    ? Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject)
                    : Engine.Objects.Where(o => o.activeInHierarchy);
                Console.WriteLine(string.Join(", ", objects.Select(o => o.activeSelf ? o.name : o.name + " (off)")));
                break;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
    }

    static GameObject Get(string name)
    {
        // Turns Find's null into an error naming the object, so every command reports an unknown
        // name the same way.
        return Scene.Find(name) ?? throw new ArgumentException("no object named " + name);
    }

    static Vector2 Point(string[] w)
    {
        // Reads the second and third words. "touch 1.5 2" gives (1.5, 2) under any culture.
        return new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Tried in order bool, int, float, then string. "True" gives a bool, "5" an int, "5.5" and
    /// "1e3" give floats 5.5 and 1000 because the integer style refuses them, and "abc" stays a
    /// string.
    /// </summary>
    static object Value(string text)
    {
        if (bool.TryParse(text, out bool b)) return b;
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return text;
    }

    /// <summary>The object's active flag, position and what it shows.</summary>
    static string Show(GameObject go)
    {
        // Position and rotation appear through their own ToString formats.
        var parts = new List<string> { go.name, go.activeInHierarchy ? "active" : "inactive", "at " + go.transform.position, "turned " + go.transform.rotation };
        if (go.GetComponent<Text>() is Text text) parts.Add("text \"" + text.text + "\"");
        if (go.GetComponent<Image>() is Image image) parts.Add("fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        if (go.GetComponent<TextMeshPro>() is TextMeshPro tmp) parts.Add("tmp \"" + tmp.text + "\"");
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) parts.Add("colour " + sprite.color);
        if (go.GetComponent<AudioSource>() is AudioSource source) parts.Add((source.isPlaying ? "playing" : "not playing") + (source.mute ? ", muted" : ""));
        if (go.GetComponent<Animator>() is Animator animator) parts.Add("animator [" + string.Join(" ", animator.TrueBools()) + "]");
        if (go.GetComponent<FPSDisplay>() != null) parts.Add("gui [" + string.Join(" | ", GUI.labels) + "]");
        return string.Join(", ", parts);
    }
}
