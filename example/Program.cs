using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads the level, then runs FRAMES frames (600) of 0.02 s with SEED (0: a new layout
/// every run), printing the HUD's resource labels once per second of game time and at the end.
/// It stops early when the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        int seed = args.Length > 1 ? int.Parse(args[1]) : 0;
        LevelManager level = Scene.Load(seed);
        float nextPrint = 1;
        for (int frame = 0; frame < frames && !Host.quitRequested; frame++)
        {
            Host.Frame();
            if (Time.time >= nextPrint - 0.001f)
            {
                nextPrint++;
                PrintLabels(level);
            }
        }
        PrintLabels(level);
    }

    private static void PrintLabels(LevelManager level)
    {
        Console.WriteLine(Time.time.ToString("F2") + " s: " + string.Join(" | ", level.drawHUD.text.Select(label => label.text)));
    }
}
