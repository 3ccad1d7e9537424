// The start: loads "Hall", runs frames and reads typed commands from stdin, one a line:
// click NAME | type NAME TEXT | frames N | look | quit
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.BuildScene = Scenes.Build;
        EngineHost.LoadLevel("Hall");
        EngineHost.RunFrames(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "click": EngineHost.Click(line.Trim().Substring(6)); break;
                case "type": EngineHost.Type(words[1], words.Length > 2 ? words[2] : string.Empty); break;
                case "frames": EngineHost.RunFrames(int.Parse(words[1])); break;
                case "look": Console.WriteLine(EngineHost.Look()); break;
                case "quit": return;
                default: Console.WriteLine("commands: click NAME | type NAME TEXT | frames N | look | quit"); break;
            }
        }
    }
}
