// The start: a console program that does the engine's part for a scene. It creates the objects, calls
// Start, then Update frame by frame, and resumes the coroutines that are due on the game clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

if (args.Length >= 1 && args[0] == "map")
    Map(args.Skip(1));
else if (args.Length == 5 && args[0] == "ad")
    Ad(int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]), decimal.Parse(args[4], CultureInfo.InvariantCulture));
else
    Console.WriteLine("usage: map X,Z [X,Z ...] | ad LOADTYPE ROTATION ORIENTATION SECONDS");

static void Map(IEnumerable<string> positions)
{
    move player = Engine.Player();
    HashSet<string> shown = new HashSet<string>();
    Engine.Call(player, "Start");
    PrintNewTiles(player, "Start", shown);
    foreach (string position in positions)
    {
        float[] xz = position.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        player.transform.position = new Vector3(xz[0], 0, xz[1]);
        Engine.Frame(player);
        PrintNewTiles(player, position, shown);
    }
}

static void PrintNewTiles(move player, string step, HashSet<string> shown)
{
    var built = player.map.Keys.Cast<string>().Where(shown.Add)
        .Select(key => (key, tile: (GameObject)player.map[key]))
        .OrderBy(t => t.tile.transform.position.x).ThenBy(t => t.tile.transform.position.z).ToList();
    Console.WriteLine(step + ": " + built.Count + " new tiles, " + player.map.Count + " in all");
    foreach (var (key, tile) in built)
        Console.WriteLine("  " + key + " " + tile.name + " " + tile.transform.position);
}

static void Ad(int loadtype, int rotation, int orientation, decimal seconds)
{
    AndroidDevice.rotation = rotation;
    AndroidDevice.orientation = orientation;
    advertisement ad = new advertisement { loadtype = loadtype };
    int natural = ad.GetDeviceDefaultOrientation();
    Console.WriteLine("natural orientation: " + (natural == advertisement.LANDSCAPE ? "LANDSCAPE" : "PORTRAIT") + " (" + natural + ")");
    Engine.Call(ad, "Start");
    Engine.RunUntil(ad, seconds);
}

public static class Engine
{
    public const decimal FrameTime = 0.1m;

    // The engine calls a script's Start and Update by name, private or not.
    public static void Call(MonoBehaviour script, string message)
    {
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(script, null);
    }

    // One frame: the clock moves on, Update runs, then the routines that are due resume.
    public static void Frame(MonoBehaviour script)
    {
        GameClock.time += FrameTime;
        Call(script, "Update");
        script.ResumeDueCoroutines();
    }

    // Frames until the game clock reaches the given time.
    public static void RunUntil(MonoBehaviour script, decimal seconds)
    {
        while (GameClock.time < seconds)
            Frame(script);
    }

    // A player with move, whose modelList holds two blank tile models (no art here).
    public static move Player()
    {
        return new move { modelList = new[] { new GameObject("tile0"), new GameObject("tile1") } };
    }
}
