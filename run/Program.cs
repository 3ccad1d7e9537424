// The start: loads "Hall", runs frames and reads typed commands from stdin, one a line:
// click NAME | rclick NAME | enter NAME | type NAME TEXT | frames N | look | quit
// (a click's NAME may end in " #N": the Nth IMGUI control of that name as drawn)
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.BuildScene = Scenes.Build;
        EngineHost.LoadLevel("Hall");
        EngineHost.RunFrames(1);
        string line;
        while ((line = Console.ReadLine()) != null && Command(line)) { }
    }

    /// <summary>Runs one typed command; false for quit.</summary>
    public static bool Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "click":
            case "rclick":
                Match nth = Regex.Match(line.Trim().Substring(words[0].Length + 1), @"^(.*?)(?: #(\d+))?$");
                EngineHost.Click(nth.Groups[1].Value, words[0] == "rclick" ? 1 : 0, nth.Groups[2].Success ? int.Parse(nth.Groups[2].Value) : 0);
                break;
            case "enter": EngineHost.Submit(words[1]); break;
            case "type": EngineHost.Type(words[1], words.Length > 2 ? words[2] : string.Empty); break;
            case "frames": EngineHost.RunFrames(int.Parse(words[1])); break;
            case "look": Console.WriteLine(EngineHost.Look()); break;
            case "quit": return false;
            default: Console.WriteLine("commands: click NAME [#N] | rclick NAME [#N] | enter NAME | type NAME TEXT | frames N | look | quit"); break;
        }
        return true;
    }
}
