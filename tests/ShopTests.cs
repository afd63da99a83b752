/*
 * Checks the coin economy and the shop. Solving a board pays coins. Shop buttons read USING,
 * CHOOSE or a price. Buying takes the price and changes the tile sprite used on the next board.
 * Too few coins opens a panel and changes nothing. The three helper properties read shop state
 * from the button texts, the tile prefab's sprite name and whether the panel object exists.
 */
using System.Linq;
using FitIt2D;
using UnityEngine;
using Xunit;

public class ShopTests
{
    private static string[] ButtonTexts => Program.ShopButtons().Select(button => button.dislayText.text).ToArray();
    private static string TileSkin => Game.Find<BoardSetting>("Board").MovableTilePrefab.GetComponent<SpriteRenderer>().sprite.name;
    private static bool NotEnoughMoneyShown => GameObject.Find("NotEnoughMoneyPanel") != null;

    [Fact]
    public void SolvingABoardCanEarnCoins()
    {
        var grid = Game.ShippedGrids("2x2json")[0];
        var order = Game.WinningOrder(grid);
        Game.Play(grid);
        // With coinSpawnRate at 1, the winning taps can be expected to leave a Coin(Clone) object.
        GameScene.Set(Game.Find<MiscSetting>("Board"), "coinSpawnRate", 1f);
        Game.Tap(order);

        // One solved board pays 5 coins.
        Assert.Equal(5, CoinManager.Instance.Coins);
        Assert.NotNull(GameObject.Find("Coin(Clone)"));
        Game.Run("wait 2");
        // After two seconds the spawned coin object is gone.
        Assert.Null(GameObject.Find("Coin(Clone)"));
    }

    [Fact]
    public void TheShopStartsWithTheDefaultItemInUse()
    {
        Game.Load();

        Assert.Equal(new[] { "USING", "10", "50" }, ButtonTexts);
        // The coin icon shows only beside the priced items, not the one in use.
        Assert.Equal(new[] { false, true, true }, Program.ShopButtons().Select(button => button.coinImg.enabled));
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Program.ShopButtons()[1].displayImage.color);
        Assert.Equal("Apple", TileSkin);
    }

    [Fact]
    public void BuyingWithEnoughCoinsTakesThePriceAndDressesTheNextBoard()
    {
        Game.Load();
        CoinManager.Instance.AddCoins(15);
        Game.Run("shop 2", "click Play", "wait 1");

        // 15 coins minus the price of 10 leaves 5.
        Assert.Equal(5, CoinManager.Instance.Coins);
        Assert.Equal(new[] { "CHOOSE", "USING", "50" }, ButtonTexts);
        Assert.Equal("Berry", TileSkin);
        // The next board's piece uses 'B' for its four cells, matching the Berry skin.
        Assert.Equal(4, Program.BoardText().Count(cell => cell == 'B'));
        Assert.False(NotEnoughMoneyShown);
    }

    [Fact]
    public void BuyingWithTooFewCoinsOpensThePanelAndChangesNothing()
    {
        Game.Load();
        CoinManager.Instance.AddCoins(15);
        Game.Run("shop 3");

        Assert.True(NotEnoughMoneyShown);
        // 15 coins is below the price of 50, so the balance stays at 15.
        Assert.Equal(15, CoinManager.Instance.Coins);
        Assert.Equal(new[] { "USING", "10", "50" }, ButtonTexts);
        Assert.Equal("Apple", TileSkin);
        Game.Run("click CloseNotEnoughMoney");
        Assert.False(NotEnoughMoneyShown);
    }

    [Fact]
    public void ChoosingAnOwnedItemMakesItCurrentWithoutCost()
    {
        Game.Load();
        CoinManager.Instance.AddCoins(10);
        Game.Run("shop 2", "shop 1");

        // Buying item 2 spends all 10 coins, and switching back to item 1 costs nothing. Item 2
        // then reads CHOOSE because it is owned.
        Assert.Equal(0, CoinManager.Instance.Coins);
        Assert.Equal(new[] { "USING", "CHOOSE", "50" }, ButtonTexts);
        Assert.Equal("Apple", TileSkin);
    }
}
