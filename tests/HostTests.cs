/*
 * Drives the loaded game through text commands such as "click Play" and "wait 3" and checks the
 * captured output and the board that results. One test checks that Play moves the state from
 * Prepare to Playing and lays out a plus-shaped board holding one 2x2 piece. The other checks that
 * each ad button writes its own line, in click order. Each test calls Game.Load before its
 * commands.
 */
using System;
using System.Linq;
using FitIt2D;
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void PlayStartsAGameWithA2x2BoardInThePlus()
    {
        Game.Load();
        var output = Game.Output("show", "click Play", "wait 3", "show");

        Assert.Contains("state: Prepare", output);
        Assert.Contains("state: Playing", output);
        var rows = Program.BoardText().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // Turning every 'A' into '.' leaves only the outline: two-wide arms above and below, and
        // six-wide middle rows. This checks the plus shape apart from where the piece sits.
        Assert.Equal(new[] { "  ..", "  ..", "......", "......", "  ..", "  .." }, rows.Select(row => row.Replace('A', '.')));
        // Exactly four 'A' cells means a single 2x2 piece.
        Assert.Equal(4, rows.Sum(row => row.Count(cell => cell == 'A')));
        // Columns 2 and 3 of the two middle rows are the centre square, and it must start empty.
        Assert.Equal("....", rows[2].Substring(2, 2) + rows[3].Substring(2, 2));
        foreach (var layout in new[] { LayoutPosition.Left, LayoutPosition.Right, LayoutPosition.Top, LayoutPosition.Bottom, LayoutPosition.Middle })
            Assert.DoesNotContain(null, Game.Board.GetInputLayoutFromLayoutPosition(layout).Cast<Transform>());
    }

    [Fact]
    public void AdButtonsGoThroughTheAdManagerToTheAdService()
    {
        Game.Load();
        var output = Game.Output("click Banner", "click HideBanner", "click Interstitial", "click Rewarded");

        // Trimming and dropping blank lines leaves only the four messages, which must come in
        // click order.
        Assert.Equal(new[] { "[ads] banner shown at Bottom", "[ads] banner hidden", "[ads] interstitial shown", "[ads] rewarded ad shown" },
            output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.Trim()));
    }
}
