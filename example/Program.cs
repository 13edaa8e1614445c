// The start: loads the title level and plays the game from one input command a line on standard
// input, printing each active text that changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Holds the last text printed for each Text, so Print writes only the texts that changed.
    /// </summary>
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public static void Main()
    {
        Levels.Register();
        Application.LoadLevel(0);
        // One frame runs before any input is read, so the first print shows what the starting
        // level displays.
        Engine.Frame();
        Print();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (!Command(words)) Console.WriteLine("? mouse X Y | down | up | key NAME [S] | scroll D | button NAME | wait S");
            Print();
        }
    }

    /// <summary>
    /// Numbers are parsed in the invariant culture, so 0.5 works on any locale; a malformed number
    /// throws and ends the program.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static bool Command(string[] words)
    {
        // The command word and the word count are joined into the key, for example "key Space 0.5"
        // becomes key3; a wrong count falls to the default case and prints the usage line.
        switch (words[0] + words.Length)
        {
            case "mouse3": Engine.pointer = new Vector3(Number(words[1]), Number(words[2]), 0); break;
            case "down1": Engine.leftButton = true; break;
            case "up1": Engine.leftButton = false; break;
            case "scroll2": Engine.scroll = Number(words[1]); break;
            case "button2":
                if (!Engine.Click(words[1])) Console.WriteLine("no active button " + words[1] + " can be clicked");
                break;
            // A wait runs its own frames and returns before the single frame below.
            case "wait2": Engine.Run(Number(words[1])); return true;
            case "key2":
            case "key3":
                // The key is held for the whole run and then released. Without seconds, Run(0)
                // still plays its minimum of one frame.
                Engine.keys.Add(words[1]);
                Engine.Run(words.Length == 3 ? Number(words[2]) : 0);
                Engine.keys.Remove(words[1]);
                return true;
            default: return false;
        }
        Engine.Frame();
        // Scroll is cleared after one frame, so one scroll command counts for one frame only.
        Engine.scroll = 0;
        return true;
    }

    static void Print()
    {
        foreach (Text text in Engine.Active<Text>())
        {
            string last;
            shown.TryGetValue(text, out last);
            // A missing entry counts as empty, so a newly seen Text with empty content is not
            // printed.
            if ((last ?? "") == text.text) continue;
            shown[text] = text.text;
            Console.WriteLine(text.name + ": " + text.text.Replace("\r\n", "\\n").Replace("\n", "\\n"));
        }
    }
}
