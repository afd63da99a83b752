/*
 * Checks the countdown shown as the TimeSlider fill, and when the tutorial panel opens. The fill
 * falls while playing. After 11 seconds it reaches 0 and the state becomes PreGameOver. A solve at
 * 8.5 seconds keeps the game in Playing.
 */
using FitIt2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimerAndTutorialTests
{
    private static float Fill => Game.Find<Image>("TimeSlider").fillAmount;

    [Fact]
    public void TheTimeLeftFallsAndRunningOutLosesTheBoard()
    {
        Game.Play(Game.ShippedGrids("2x2json")[0]);
        float fill = Fill;
        Game.Run("wait 1");

        // The fill is compared with the value read before the one-second wait.
        Assert.True(Fill < fill);
        Game.Run("wait 10");
        Assert.Equal(0, Fill);
        Assert.Equal(GameState.PreGameOver, GameManager.Instance.GameState);
    }

    [Fact]
    public void ABoardSolvedInTimeStopsTheCountDown()
    {
        var grid = Game.ShippedGrids("2x2json")[0];
        var order = Game.WinningOrder(grid);
        Game.Play(grid);
        Game.Run("wait 8.5");
        Game.Tap(order);
        Game.Run("wait 2");

        Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
        // Above 0.8 after 10.5 seconds of play means the timer was back near full, not held at its
        // 8.5-second level.
        Assert.True(Fill > 0.8f);
    }

    [Fact]
    public void TheTutorialOpensOnTheFirstGameOnly()
    {
        Game.Load();
        Game.Run("click Play");

        Assert.NotNull(GameObject.Find("TutorialPanel"));
        // Closing the tutorial and restarting starts another game, and the panel must not open for
        // it.
        Game.Run("click CloseTutorial", "click Restart", "wait 1");
        Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
        Assert.Null(GameObject.Find("TutorialPanel"));
    }
}
