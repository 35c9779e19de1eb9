// Starts the game as Unity's player would: loads the Menu scene, then reads one command a line
// from standard input (see README.md), runs frames of 0.02 s and prints what is asked for.
// PlayerPrefs are loaded from and saved to a text file, playerprefs.txt unless named.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Runner
{
    /// <summary>
    /// Each frame advances game time by this many seconds, and `wait` turns its seconds into a
    /// whole count of such frames.
    /// </summary>
    public const float Step = 0.02f;

    public static void Main(string[] args)
    {
        // The first argument, if given, names the prefs file. Load is skipped while that file does
        // not exist yet.
        PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "playerprefs.txt";
        if (File.Exists(PlayerPrefs.FilePath))
            PlayerPrefs.Load();
        // The builders must be in Engine.Scenes before Engine.Load looks up "Menu" by name.
        Scenes.Register();
        Engine.Load("Menu");
        Console.WriteLine("scene Menu");
        string line;
        // Reading stops at end of input, at a line that is just "quit", or once a script has set
        // Engine.Quit. In every case the prefs are saved afterwards.
        while (!Engine.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Do(line, Console.Out);
        PlayerPrefs.Save();
    }

    public static void Do(string line, TextWriter output)
    {
        // Empty entries are dropped, so extra spaces between words do no harm. The scene name is
        // taken before the command runs, so that a change can be reported at the end.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string scene = Engine.SceneName;
        if (words.Length == 0)
            return;
        // rest keeps everything after the command word with its inner spaces, so a path such as
        // "/Canvas/Play" or a name with spaces reaches Click and Press whole.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "click":
                Click(rest, output);
                break;
            case "stick":
                Stick(Number(words[1]), Number(words[2]), output);
                break;
            case "press":
                Press(rest, output);
                break;
            case "release":
                // A bare `release` lets go of the joystick, at its centre. With a path, it sends
                // pointer-up to that object instead.
                if (rest == "")
                    Stick(0, 0, output, true);
                else
                    Press(rest, output, true);
                break;
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(words[1]);
                // `key X` holds X in Engine.Keys until a later `key X up` removes it. Adding an
                // already held key changes nothing, since Keys is a set.
                if (words.Length > 2 && words[2] == "up")
                    Engine.Keys.Remove(key);
                else
                    Engine.Keys.Add(key);
                break;
            case "slide":
                GameObject slider = GameObject.Find(words[1]);
                if (slider && slider.GetComponent<Slider>() != null)
                    slider.GetComponent<Slider>().value = Number(words[2]);
                else
                    output.WriteLine("no active slider at " + words[1]);
                break;
            case "wait":
                // Seconds are rounded to whole frames: `wait 1` gives 1 / 0.02 = 50 frames. The
                // loop ends early if a script sets Engine.Quit.
                double frames = Math.Round(Number(words[1]) / Step);
                for (int i = 0; i < frames && !Engine.Quit; i++)
                    Engine.Frame(Step);
                break;
            case "show":
                Show(output);
                break;
            case "prefs":
                foreach (string p in PlayerPrefs.Lines())
                    output.WriteLine(p);
                break;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        // Settle runs after every command, not only after `wait`. A load that a click or slider
        // asked for and already allowed therefore happens before the scene line is printed.
        Engine.Settle();
        if (Engine.SceneName != scene)
            output.WriteLine("scene " + Engine.SceneName);
    }

    /// <summary>
    /// The first component of type T in the scene, or null.
    /// </summary>
    public static T First<T>() where T : class
    {
        // Searches all objects reachable from the roots in hierarchy order, inactive ones
        // included. Prefabs are not reachable, since they are out of the roots.
        return Engine.All().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Click(string path, TextWriter output)
    {
        GameObject go = GameObject.Find(path);
        Button button = go ? go.GetComponent<Button>() : null;
        // Reports why a click would do nothing rather than invoking it. The checks run in order:
        // no active object or Button, component disabled, then not interactable.
        if (button == null)
            output.WriteLine("no active button at " + path);
        else if (!button.enabled)
            output.WriteLine(path + " is disabled");
        else if (!button.interactable)
            output.WriteLine(path + " is not interactable");
        else
            button.onClick.Invoke();
    }

    /// <summary>
    /// Presses the pointer on the object at path and holds it, or lets it go, as its pointer handler gets it.
    /// </summary>
    static void Press(string path, TextWriter output, bool release = false)
    {
        GameObject go = GameObject.Find(path);
        // Only an object with a pointer-down handler counts as pressable, for both press and
        // release.
        if (!go || go.GetComponent<IPointerDownHandler>() == null)
        {
            output.WriteLine("nothing to press at " + path);
            return;
        }
        // The touch is placed at the object's own position.
        PointerEventData touch = new PointerEventData { position = go.transform.position };
        if (release)
            go.GetComponent<IPointerUpHandler>().OnPointerUp(touch);
        else
            go.GetComponent<IPointerDownHandler>().OnPointerDown(touch);
    }

    /// <summary>
    /// Holds the scene's joystick at (x, y) of its radius from the centre: a press, then a drag.
    /// </summary>
    static void Stick(float x, float y, TextWriter output, bool release = false)
    {
        Joystick joystick = First<Joystick>();
        if (joystick == null)
        {
            output.WriteLine("no joystick here");
            return;
        }
        // Half the background's width is the radius, so x and y of 1 reach its edge. In Game the
        // background is 200 wide at (150, 150), so `stick 1 0` touches at (250, 150).
        float radius = joystick.background.sizeDelta.x / 2f;
        PointerEventData touch = new PointerEventData { position = (Vector2)joystick.background.position + new Vector2(x, y) * radius };
        if (release)
        {
            joystick.OnPointerUp(touch);
            return;
        }
        // Down followed by drag gives the joystick both the first touch and the held position.
        joystick.OnPointerDown(touch);
        joystick.OnDrag(touch);
    }

    static void Show(TextWriter output)
    {
        output.WriteLine("scene " + Engine.SceneName);
        foreach (GameObject root in Engine.Roots)
            ShowTree(root, "", output);
        GameObject player = GameObject.Find("/Player");
        if (player)
            output.WriteLine("player " + player.transform.position);
        // Each entry of the mixer's Values prints as its key and its value to two decimals.
        output.WriteLine("mixer " + string.Join(" ", Scenes.Mixer.Values.Select(v => v.Key + FormattableString.Invariant($" {v.Value:0.00}"))));
        LevelGenerator gen = First<LevelGenerator>();
        // Prints one line per first index of IzgledLevela, with each cell padded to three
        // characters.
        if (gen != null && gen.IzgledLevela != null)
        {
            output.WriteLine("grid");
            for (int row = 0; row < gen.IzgledLevela.GetLength(0); row++)
                output.WriteLine(string.Concat(Enumerable.Range(0, gen.IzgledLevela.GetLength(1)).Select(col => gen.IzgledLevela[row, col].ToString().PadLeft(3))));
        }
    }

    static void ShowTree(GameObject go, string parentPath, TextWriter output)
    {
        // An inactive object hides its whole subtree, as GameObject.Find would not reach it
        // either.
        if (!go.activeSelf)
            return;
        // Builds paths such as "/Canvas/Play/Text", the form that Click, Press and slide take.
        string path = parentPath + "/" + go.name;
        Text text = go.GetComponent<Text>();
        Slider slider = go.GetComponent<Slider>();
        Button button = go.GetComponent<Button>();
        Image image = go.GetComponent<Image>();
        output.WriteLine(path
            + (text != null ? " \"" + text.text + "\"" : "")
            + (image != null && image.sprite != null ? " <" + image.sprite.name + ">" : "")
            + (slider != null ? FormattableString.Invariant($" {slider.value:0.00}") : "")
            + (button != null ? " [button" + (button.enabled ? "" : ", disabled") + (button.interactable ? "" : ", not interactable") + "]" : ""));
        for (int i = 0; i < go.transform.childCount; i++)
            ShowTree(go.transform.GetChild(i).gameObject, path, output);
    }
}
