/*
 * Plays the game through Game and Program commands on hand-made grids and on the shipped ones,
 * then checks the centre cells, the game state, the printed board and the printed sound lines.
 * Every test starts from Game.Play, which loads a fresh scene. RecordMoves must therefore be
 * called after it, so that it subscribes to the board that is then live. Moves made before that
 * call are not recorded, and the Theory relies on this to leave out its first tap.
 */
using System.Collections.Generic;
using System.Linq;
using FitIt2D;
using UnityEngine;
using Xunit;

public class BoardTests
{
    // The top tile lands on centre cell (1, 0); the right tile then is blocked at its first step,
    // and the left pair can enter only partly.
    private static readonly Grid Rules = Game.Grid(left: "00 10", right: "00", top: "11", bottom: "01");

    private static List<TileMovement.MoveType> RecordMoves()
    {
        var moves = new List<TileMovement.MoveType>();
        Game.Find<BoardMovement>("Board").OnALayoutFinishMoving += (moveType, _) => moves.Add(moveType);
        return moves;
    }

    /// <summary>
    /// Cast&lt;bool&gt; flattens the two-dimensional MiddleExistCheck, so this counts the filled
    /// centre cells over every row and column.
    /// </summary>
    private static int FilledCells => Game.Board.MiddleExistCheck.Cast<bool>().Count(filled => filled);

    [Fact]
    public void ATapSlidesTheGroupIntoTheCentreOncePerBoard()
    {
        Game.Play(Rules);
        var moves = RecordMoves();
        // The second tap on top must add no further move to the list.
        Game.Run("tap top", "wait 1", "tap top");

        Assert.Equal(new[] { TileMovement.MoveType.Success }, moves);
        Assert.True(Game.Board.MiddleExistCheck[1, 0]);
        Assert.Equal(1, FilledCells);
        Assert.Equal('A', Program.BoardText().Split('\n')[3][3]);
        var tile = Game.Board.GetMovableTilesFromLayoutPosition(LayoutPosition.Top)[1, 1];
        Assert.Equal(new Color(0.5f, 1, 0.5f), tile.GetComponent<SpriteRenderer>().color);
    }

    [Theory]
    [InlineData("right", LayoutPosition.Right)] // blocked at its first step
    [InlineData("left", LayoutPosition.Left)] // left partly outside
    public void AMoveThatCannotFullyEnterFailsAndTheBoardIsLost(string side, LayoutPosition layout)
    {
        Game.Play(Rules);
        Game.Run("tap top");
        var moves = RecordMoves();
        Game.Run("tap " + side, "wait 0.5");

        Assert.Equal(new[] { TileMovement.MoveType.Fail }, moves);
        Assert.Equal(1, FilledCells);
        // Assert.True with == is used rather than Assert.Null because the engine's overloaded ==
        // treats a destroyed tile as null, while Assert.Null checks only the reference.
        Assert.All(Game.Board.GetMovableTilesFromLayoutPosition(layout).Cast<Tile>(), tile => Assert.True(tile == null));
        Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
        // The state stays Playing right after the failed move and reaches PreGameOver only after
        // one more second of frames.
        Game.Run("wait 1");
        Assert.Equal(GameState.PreGameOver, GameManager.Instance.GameState);
    }

    [Fact]
    public void SolvedBoardsBringTheNextBoardThenTheNextLevelWhichRepeats()
    {
        var grid2x2 = Game.ShippedGrids("2x2json")[0];
        var grid3x3 = Game.ShippedGrids("3x3json")[0];
        // WinningOrder replays the game itself, so both orders must be found before the final Play
        // sets up the scene under test.
        var order2x2 = Game.WinningOrder(grid2x2);
        var order3x3 = Game.WinningOrder(null, grid3x3);
        Game.Play(grid2x2, grid3x3, keepLevels: true);

        // If the first level has, say, three boards, this gives the 2x2 order three times and then
        // the 3x3 order twice, and the second 3x3 board checks that the last level repeats. The
        // test `order == order2x2` compares array references, which differ because each
        // WinningOrder call builds new arrays.
        var boards = Enumerable.Repeat(order2x2, Game.Find<BoardSetting>("Board").BoardLevels[0].Length)
            .Concat(new[] { order3x3, order3x3 });
        foreach (var order in boards)
        {
            Assert.Equal(order == order2x2 ? 2 : 3, Game.Board.GridSize);
            Assert.Equal(0, FilledCells);
            Game.Tap(order);
            Assert.True(Game.CentreFull);
            Game.Run("wait 2");
        }
        Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
    }

    [Fact]
    public void GameOverThenRestartStartsANewGameAtOnce()
    {
        Game.Play(Rules);
        Game.Run("tap top", "tap right", "wait 2");
        // The count is read before the GameOver click, which must raise it by exactly one.
        int gameCount = GameManager.GameCount;
        Game.Run("click GameOver");

        Assert.Equal(GameState.GameOver, GameManager.Instance.GameState);
        Assert.Equal(gameCount + 1, GameManager.GameCount);
        Game.Run("click Restart", "wait 1");
        Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
        Assert.Equal(0, FilledCells);
        Assert.Equal(4, Program.BoardText().Count(char.IsLetter));
    }

    [Fact]
    public void EachStepPlaysItsSound()
    {
        // The failed move comes late enough that the time would run out during the game-over delay.
        var output = Game.Play(Rules) + Game.Output("wait 8.5", "tap top", "tap right", "wait 2", "click GameOver", "shop 1");

        Assert.Equal(new[] { "oneBoardClear", "background (loop)", "oneMove", "oneMove", "gameOver", "gameOver", "click" },
            output.Split('\n').Where(line => line.StartsWith("[sound] ")).Select(line => line.Substring(8).Trim()));
    }

    [Fact]
    public void EveryShippedBoardCanBeSolved()
    {
        // A null order means that none of the 24 tapping orders fills the centre.
        Assert.All(Game.ShippedGrids("2x2json"), grid => Assert.NotNull(Game.WinningOrder(grid)));
        Assert.All(Game.ShippedGrids("3x3json"), grid => Assert.NotNull(Game.WinningOrder(null, grid)));
    }
}
