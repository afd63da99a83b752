/*
 * Puts the engine host into a known state for each test. Load clears PlayerPrefs, builds the game
 * scene and runs one frame; Play then puts the chosen grids into the board data provider and
 * clicks Play. Run feeds commands to Program.Execute, and Output captures what they print by
 * swapping Console.Out. WinningOrder finds a tapping order by brute force, replaying a fresh game
 * for each permutation. All of this shares static engine and console state, so test
 * parallelisation is turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FitIt2D;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host's scene as the tests need it: a fresh scene, a chosen board, taps and frames.
/// </summary>
public static class Game
{
    public static readonly string[] Sides = { "left", "right", "top", "bottom" };

    public static Board Board => Find<Board>("Board");
    public static bool CentreFull => Board.MiddleExistCheck.Cast<bool>().All(filled => filled);

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// A fresh scene with fresh PlayerPrefs, after its first frame.
    /// </summary>
    public static void Load()
    {
        // PlayerPrefs survive scene loads in the engine stub, so they are wiped to keep each test
        // independent.
        PlayerPrefs.DeleteAll();
        GameScene.Load();
        // This first frame is where EngineHost.Frame sends Start to behaviours that have not yet
        // started, before any command runs.
        EngineHost.Frame(Program.FrameTime);
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Program.Execute(command);
    }

    public static string Output(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // Restoring the console in finally keeps a failing command from leaving output redirected
        // for later tests.
        try { Run(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static List<Grid> ShippedGrids(string name)
    {
        Assert.True(new JsonCollectionHelper().TryResourcesLoad(name, out List<Grid> grids));
        return grids;
    }

    /// <summary>
    /// Starts playing a fresh scene whose every board is the given grid; levels of another size
    /// are dropped, unless keepLevels.
    /// </summary>
    public static string Play(Grid grid2x2, Grid grid3x3 = null, bool keepLevels = false)
    {
        Load();
        // Each list gets the grid given for its size, or the other grid when that one is null, so
        // Play(null, g) fills both lists with g.
        GameScene.Set(BoardDataProvider.Instance, "allSolvable2x2Grids", new List<Grid> { grid2x2 ?? grid3x3 },
            "allSolvable3x3Grids", new List<Grid> { grid3x3 ?? grid2x2 });
        if (!keepLevels)
            Find<BoardSetting>("Board").BoardLevels.RemoveAll(level => level.GridSize != (grid2x2 == null ? 3 : 2));
        return Output("click Play", "wait 1");
    }

    public static void Tap(IEnumerable<string> sides) => Run(sides.Select(side => "tap " + side).ToArray());

    public static string[] WinningOrder(Grid grid2x2, Grid grid3x3 = null)
    {
        // FirstOrDefault stops at the first order that fills the centre and gives null when none
        // of the 24 do. The scene is left as that last attempt ended.
        return Permutations(Sides).FirstOrDefault(order =>
        {
            Play(grid2x2, grid3x3);
            Tap(order);
            return CentreFull;
        });
    }

    private static IEnumerable<string[]> Permutations(string[] items)
    {
        // The empty array has one permutation, the empty one, and this ends the recursion. Items
        // must be distinct, because Where drops every copy of the first item.
        if (items.Length == 0)
            return new[] { new string[0] };
        return items.SelectMany(first => Permutations(items.Where(item => item != first).ToArray())
            .Select(rest => rest.Prepend(first).ToArray()));
    }

    public static Grid Grid(string left, string right, string top, string bottom)
    {
        // Each cell is two single digits, so "00 10" gives (0, 0) and (1, 0). An empty string
        // throws, because its one piece has no characters.
        List<IntVector2> Cells(string cells) => cells.Split(' ')
            .Select(cell => new IntVector2(cell[0] - '0', cell[1] - '0')).ToList();
        return new Grid { left = Cells(left), right = Cells(right), top = Cells(top), bottom = Cells(bottom) };
    }
}
