/*
 * Drives the game from standard input. Main loads the scene, runs one frame, then executes each
 * line as a command until input ends. Execute dispatches on the first word: tap, click and shop
 * act and then run one frame, wait runs frames for a span of time, and show prints the state, the
 * shop labels and a text picture of the board.
 */
using System;
using System.Globalization;
using System.Linq;
using FitIt2D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: the Unity player's part. It loads the scene, runs frames at a fixed step and hands
/// the game the touches and clicks typed on standard input, one command a line.
/// </summary>
public static class Program
{
    /// <summary>
    /// About 0.0333 seconds per frame.
    /// </summary>
    public const float FrameTime = 1f / 30;

    public static void Main()
    {
        GameScene.Load();
        EngineHost.Frame(FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A failing command only prints its message, so a bad line doesn't end the session.
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
        }
    }

    public static void Execute(string command)
    {
        // Empty entries are dropped, so a blank line gives no words and returns at case null.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "tap":
                // A touch lands on one of the group's input tiles.
                var layout = Enum.Parse<LayoutPosition>(words[1], true);
                var inputTiles = GameObject.Find("Board").GetComponent<Board>().GetInputLayoutFromLayoutPosition(layout);
                // Cast walks the 2D array of Transforms, and First takes the first filled cell,
                // throwing if none is. SendMessage then calls OnMouseDown, which TileInputReceiver
                // turns into the click event.
                inputTiles.Cast<Transform>().First(tile => tile != null).gameObject.SendMessage("OnMouseDown");
                break;
            case "click":
                (GameObject.Find(words[1]) ?? throw new ArgumentException("No active button " + words[1]))
                    .GetComponent<Button>().onClick.Invoke();
                break;
            case "shop":
                // Shop buttons are numbered from 1, so "shop 1" presses the first child.
                ShopButtons()[int.Parse(words[1]) - 1].buyButton.onClick.Invoke();
                break;
            case "wait":
                // Invariant culture makes "0.5" parse the same under any locale.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "show":
                Show();
                return;
            default:
                throw new ArgumentException("Unknown command: " + command);
        }
        // This frame lets the action's effects run before the next command.
        EngineHost.Frame(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // Wait(0.1) runs frames at 0, 1/30 and 2/30 seconds, and a fourth only if float rounding
        // keeps the sum under 0.1.
        for (float time = 0; time < seconds; time += FrameTime)
            EngineHost.Frame(FrameTime);
    }

    public static ShopButton[] ShopButtons()
    {
        var holder = GameObject.Find("ShopItems").transform;
        return Enumerable.Range(0, holder.childCount).Select(i => holder.GetChild(i).GetComponent<ShopButton>()).ToArray();
    }

    private static void Show()
    {
        // Only panels that are active now are listed.
        var panels = new[] { "TutorialPanel", "NotEnoughMoneyPanel" }.Where(name => GameObject.Find(name) != null);
        Console.WriteLine($"state: {GameManager.Instance.GameState}  coins: {CoinManager.Instance.Coins}  " +
                          $"time: {GameObject.Find("TimeSlider").GetComponent<Image>().fillAmount:F2}  " +
                          $"panels: {string.Join(", ", panels.DefaultIfEmpty("none"))}");
        Console.WriteLine("shop: " + string.Join(" | ", ShopButtons().Select(button => button.dislayText.text)));
        Console.Write(BoardText());
    }

    /// <summary>
    /// The 3N x 3N plus, top row first: each movable tile as the first letter of its sprite's
    /// name in the cell where it stands, '.' for a free cell.
    /// </summary>
    public static string BoardText()
    {
        var board = GameObject.Find("Board").GetComponent<Board>();
        // With GridSize 2 the picture is 6 by 6. A cell is '.' when its column or row lies in the
        // middle block of two, and blank in the four corners.
        int size = board.GridSize * 3;
        var cells = new char[size, size];
        for (int column = 0; column < size; column++)
            for (int row = 0; row < size; row++)
                cells[column, row] = column / board.GridSize == 1 || row / board.GridSize == 1 ? '.' : ' ';

        var holder = GameObject.Find("MovableTiles").transform;
        for (int i = 0; i < holder.childCount; i++)
        {
            var tile = holder.GetChild(i);
            // The left layout's first position gives the column origin and the bottom layout's the
            // row origin. Tiles stand at cell centres, so flooring the offset over the tile size
            // gives the cell, and tiles outside the picture are left out.
            int column = (int)Math.Floor((tile.position.x - board.LeftFirstPos.x) / board.TileSize.x);
            int row = (int)Math.Floor((tile.position.y - board.BottomFirstPos.y) / board.TileSize.y);
            if (column >= 0 && column < size && row >= 0 && row < size)
                cells[column, row] = tile.GetComponent<SpriteRenderer>().sprite.name[0];
        }

        var text = "";
        for (int row = size - 1; row >= 0; row--)
            text += string.Concat(Enumerable.Range(0, size).Select(column => cells[column, row])).TrimEnd() + "\n";
        return text;
    }
}
