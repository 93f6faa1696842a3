using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: loads the game scene, runs frames of 1/60 s, turns typed lines into
/// touches and button presses, and prints the screen after each line.
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 60f;

    public static void Frame() { EngineHost.RunFrame(FrameTime); }

    /// <summary>A touch that begins in one frame and ends in the next.</summary>
    public static void Tap()
    {
        var at = new Vector2(Screen.width / 2f, Screen.height / 4f);
        EngineHost.SetTouches(new Touch { phase = TouchPhase.Began, position = at });
        Frame();
        EngineHost.SetTouches(new Touch { phase = TouchPhase.Ended, position = at });
        Frame();
        EngineHost.SetTouches();
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
    }

    /// <summary>Presses the nth (from 1) active button with that name; false if there is none.</summary>
    public static bool Click(string name, int n = 1)
    {
        var button = UnityEngine.Object.FindObjectsOfType(typeof(Button)).Cast<Button>().Where(b => b.name == name).Skip(n - 1).FirstOrDefault();
        if (button == null) return false;
        button.onClick.Invoke();
        Frame();
        return true;
    }

    /// <summary>Every active text as "ObjectName: text".</summary>
    public static List<string> ScreenLines()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Where(t => t.enabled).Select(t => t.name + ": " + t.text).ToList();
    }

    public static void Main()
    {
        GameScene.Load();
        Frame();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "tap") Tap();
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out var seconds)) Wait(seconds);
            else if (words[0] == "click" && words.Length >= 2)
            {
                int n = words.Length > 2 && int.TryParse(words[2], out var k) ? k : 1;
                if (!Click(words[1], n)) Console.WriteLine("no active button " + words[1]);
            }
            else Console.WriteLine("commands: tap | wait SECONDS | click NAME [N]");
            Print();
        }
        EngineHost.Quit();
    }

    static void Print()
    {
        Console.WriteLine("--- screen ---");
        foreach (var text in ScreenLines()) Console.WriteLine(text);
        Console.WriteLine("--------------");
    }
}
