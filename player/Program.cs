// The start: does the part of Unity's player and of the game's boot scene. It opens the title
// (or the scene named as its argument), then runs frames while it reads commands from standard
// input, one a line (see README).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // Scene opened when no argument names one. Any argument other than "--data" and its value
        // replaces it, so the last one wins: "P005 --data d Main" opens Main and keeps data in
        // folder d.
        string scene = "P021";
        string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
        for (int i = 0; i < args.Length; i++)
        {
            // A trailing "--data" has no value, so it falls to the else branch and becomes the
            // scene name. That name then fails the lookup below unless a scene has that name.
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else scene = args[i];
        }
        Directory.CreateDirectory(data);
        PlayerLoop.DataFolder = data;
        // Checked before Boot, so an unknown name prints the known keys and exits with code 1
        // without running any frame.
        if (!SceneTable.Scenes.ContainsKey(scene))
        {
            Console.WriteLine("no scene named " + scene + "; scenes: " + string.Join(" ", SceneTable.Scenes.Keys));
            return 1;
        }
        // Boot's result is ignored; the printed scene is whatever is loaded, which after its
        // timeout may not be the requested one.
        SceneTable.Boot(scene);
        Console.WriteLine("scene " + PlayerLoop.LoadedScene);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Spaces and tabs both split, and empty pieces are dropped, so blank lines are skipped
            // and runs of spaces make no empty words.
            string[] word = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            // Remembered so that a "scene NAME" line is printed only when a command, such as a tap
            // or a wait, actually changed the loaded scene.
            string before = PlayerLoop.LoadedScene;
            if (!Run(word)) break;
            if (PlayerLoop.LoadedScene != before) Console.WriteLine("scene " + PlayerLoop.LoadedScene);
        }
        // End of input ends the session like "quit"; both give exit code 0.
        return 0;
    }

    /// <summary>Carries out one command; false ends the session.</summary>
    public static bool Run(string[] word)
    {
        float number;
        switch (word[0])
        {
            case "quit":
                return false;
            case "wait":
                // Invariant culture, so "0.5" parses the same on any machine locale.
                if (word.Length == 2 && float.TryParse(word[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
                    PlayerLoop.Run(number);
                else Console.WriteLine("usage: wait SECONDS");
                return true;
            case "show":
                foreach (GameObject root in Roots())
                    Show(root.transform, "");
                return true;
            case "key":
                KeyCode key;
                // Key names match KeyCode members without regard to case, so "escape" and "Escape"
                // both work.
                if (word.Length == 2 && Enum.TryParse(word[1], true, out key))
                {
                    Input.PressKey(key);
                    PlayerLoop.Frame();
                    PlayerLoop.Frame();
                }
                else Console.WriteLine("unknown key: " + string.Join(" ", word.Skip(1)));
                return true;
            case "tap":
            case "drag":
                // For drag the last two words are DX and DY and the name is the words between:
                // [drag, Start, Button, 10, -5] gives 5-3 = 2 name words, "Start Button".
                int names = word[0] == "drag" ? word.Length - 3 : word.Length - 1;
                float dx = 0, dy = 0;
                // No name words, or a drag whose last two words are not numbers, prints usage and
                // keeps the session running.
                if (names < 1 || (word[0] == "drag" && !(float.TryParse(word[word.Length - 2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dx)
                    && float.TryParse(word[word.Length - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dy))))
                {
                    Console.WriteLine(word[0] == "drag" ? "usage: drag NAME|PATH DX DY" : "usage: tap NAME|PATH");
                    return true;
                }
                // Name words are rejoined with single spaces, so an object whose name holds a tab
                // or doubled spaces can never match.
                string name = string.Join(" ", word.Skip(1).Take(names));
                string[] path = name.Split('/');
                // With '/' the name is a path that starts at a root's own name and descends
                // through active children. Without it, every active object is searched depth-first
                // in root order, and the first exact match wins.
                GameObject target = (path.Length > 1 ? Roots().SelectMany(r => Find(r.transform, path, 0))
                    : Roots().SelectMany(r => Active(r.transform)).Where(t => t.name == name)).FirstOrDefault()?.gameObject;
                if (target == null) Console.WriteLine("no active object named " + name);
                else if (word[0] == "tap") UICamera.Tap(target);
                else UICamera.Drag(target, new Vector2(dx, dy));
                return true;
            default:
                Console.WriteLine("unknown command: " + word[0] + " (tap NAME|PATH, drag NAME|PATH DX DY, key KEYCODE, wait SECONDS, show, quit)");
                return true;
        }
    }

    /// <summary>The active root objects of the loaded scenes, and those kept across loads.</summary>
    static GameObject[] Roots()
    {
        // Drops null entries and roots that are not active in the hierarchy.
        return PlayerLoop.RootObjects().Where(g => g != null && g.activeInHierarchy).ToArray();
    }

    /// <summary>An object and every active object below it, in the hierarchy's order.</summary>
    static System.Collections.Generic.IEnumerable<Transform> Active(Transform t)
    {
        // t itself is yielded unchecked; callers pass only active roots, and each child is tested
        // with activeSelf before descent, so every result is active.
        yield return t;
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf)
                foreach (Transform c in Active(t.GetChild(i)))
                    yield return c;
    }

    /// <summary>The active objects at the end of a path of names that starts at t.</summary>
    static System.Collections.Generic.IEnumerable<Transform> Find(Transform t, string[] path, int i)
    {
        // Names are compared exactly, so case matters, and an empty segment from "a//b" needs an
        // object with an empty name.
        if (t.name != path[i]) yield break;
        if (i == path.Length - 1) yield return t;
        else
            for (int c = 0; c < t.childCount; c++)
                if (t.GetChild(c).gameObject.activeSelf)
                    foreach (Transform found in Find(t.GetChild(c), path, i + 1))
                        yield return found;
    }

    /// <summary>Prints an active object, its label's text and sprite, then its active children: the screen.</summary>
    static void Show(Transform t, string indent)
    {
        string line = indent + t.name;
        // Every label and then every sprite on the object is appended in brackets, so one line can
        // show several.
        foreach (UILabel label in t.GetComponents<UILabel>())
            line += " [label \"" + label.text + "\"]";
        foreach (UISprite sprite in t.GetComponents<UISprite>())
            line += " [sprite " + sprite.spriteName + "]";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf)
                Show(t.GetChild(i), indent + "  ");
    }
}
