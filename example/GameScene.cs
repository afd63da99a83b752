/*
 * Builds the game's single scene in code. Load fixes a portrait screen, registers Build under the
 * scene name and loads it. Build adds the camera, an inactive holder of template objects, the
 * manager and ad objects, a canvas whose buttons call manager methods, and the Board object. The
 * board components get their serialized fields through Set, which writes them by reflection.
 * BoardSetting and MiscSetting are filled last, with references to the objects made before them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FitIt2D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's one scene as the Unity editor would hold it: its objects and components, the
/// prefabs under an inactive holder, the assets, and the references and values that the Inspector
/// sets. Sprites and audio clips are blank placeholders named after what they stand for.
/// </summary>
public static class GameScene
{
    public const string Name = "Game";

    public static void Load()
    {
        // A portrait screen of 1080 by 1920 pixels, set before the scene is added and loaded.
        Screen.width = 1080;
        Screen.height = 1920;
        EngineHost.AddScene(Name, Build);
        EngineHost.LoadScene(Name);
    }

    /// <summary>
    /// Sets fields by name, private ones too, as the Inspector does: name, value, name, value...
    /// </summary>
    public static T Set<T>(T target, params object[] fields)
    {
        // Walks the array in pairs: fields[i] is a field name and fields[i + 1] its value.
        // GetField looks on the runtime type for instance fields, public or private, and private
        // fields declared only on a base class aren't found. An unknown name gives null and then a
        // NullReferenceException, an odd count of arguments ends in an IndexOutOfRangeException,
        // and a value of the wrong type makes SetValue throw.
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, fields[i + 1]);
        // Returning the target lets a call wrap AddComponent and keep the component, as the board
        // setup below does.
        return target;
    }

    private static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var gameObject = new GameObject(name);
        // A null parent leaves the object at the scene root.
        gameObject.transform.SetParent(parent?.transform);
        // GameObject.Find skips inactive objects, which keeps the hidden panels and the prefab
        // holder out of the host's name lookups.
        gameObject.SetActive(active);
        return gameObject;
    }

    private static void UIButton(string name, GameObject parent, Action onClick)
    {
        // AddListener takes a UnityAction, so the Action is wrapped in a lambda that calls it. The
        // object's name is what the host's click command looks up.
        Child(name, parent).AddComponent<Button>().onClick.AddListener(() => onClick());
    }

    private static BoardLevel Level(float totalTime, int gridSize, int length)
    {
        // Level(10, 2, 3) sets totalTime 10, gridSize 2 and length 3 on a new level asset.
        return Set(ScriptableObject.CreateInstance<BoardLevel>(), "totalTime", totalTime, "gridSize", gridSize, "length", length);
    }

    private static ShopItem Item(int price, string key, string sprite, GameObject deathEffect, Color successColor)
    {
        // All items share the one death effect template passed in, and each sprite carries only a
        // name.
        return Set(ScriptableObject.CreateInstance<ShopItem>(), "price", price, "playerPrefsKey", key,
            "displaySprite", new Sprite { name = sprite }, "deathEffectParticle", deathEffect, "moveSuccessColor", successColor);
    }

    private static void Build()
    {
        var cameraObject = new GameObject("Main Camera");
        // At z = -10 the camera stands in front of sprites placed at z = 0.
        cameraObject.transform.position = new Vector3(0, 0, -10);
        var mainCamera = cameraObject.AddComponent<Camera>();
        // CameraBoundary reads the Camera on its own object, so it has to share the camera's
        // object.
        var cameraBoundary = cameraObject.AddComponent<CameraBoundary>();

        // An inactive root holder whose children serve as templates for the board and shop to
        // clone. Being inactive keeps them out of play and out of Find.
        var prefabs = Child("Prefabs", null, false);
        // The input template carries the touch receiver. The movable one carries the slide logic
        // and the sprite whose name's first letter the host prints for each tile.
        var inputTile = Child("InputTile", prefabs).AddComponent<Tile>();
        inputTile.gameObject.AddComponent<TileInputReceiver>();
        var movableTile = Child("MovableTile", prefabs).AddComponent<Tile>();
        movableTile.gameObject.AddComponent<TileMovement>();
        movableTile.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Tile" };
        var deathEffect = Child("DeathEffect", prefabs);
        var coin = Child("Coin", prefabs).AddComponent<Coin>();
        var shopButton = Child("ShopButton", prefabs).AddComponent<ShopButton>();
        // The buy button sits on the template's root. The picture, label and coin icon are
        // children that ShopButton's fields point at.
        shopButton.buyButton = shopButton.gameObject.AddComponent<Button>();
        shopButton.displayImage = Child("Picture", shopButton.gameObject).AddComponent<Image>();
        shopButton.dislayText = Child("Label", shopButton.gameObject).AddComponent<Text>();
        shopButton.coinImg = Child("CoinIcon", shopButton.gameObject).AddComponent<Image>();

        var managers = new GameObject("Managers");
        var gameManager = managers.AddComponent<GameManager>();
        managers.AddComponent<ScoreManager>();
        managers.AddComponent<CoinManager>();
        managers.AddComponent<BoardDataProvider>();
        var soundManager = managers.AddComponent<SoundManager>();
        soundManager.clickSound = new AudioClip { name = "click" };
        soundManager.gameOver = new AudioClip { name = "gameOver" };
        soundManager.oneMoveSuccess = new AudioClip { name = "oneMove" };
        soundManager.oneBoardClear = new AudioClip { name = "oneBoardClear" };
        soundManager.background = new AudioClip { name = "background" };

        var ads = new GameObject("Ads");
        var adManager = ads.AddComponent<AdManager>();
        ads.AddComponent<EasyMobileInitializer>();

        var canvas = new GameObject("Canvas");
        // CountDownTimer writes fillAmount on the image it is given as timeLeft / totalTime, and
        // the host prints it as the time left.
        var timeSlider = Child("TimeSlider", canvas).AddComponent<Image>();
        // Shop buttons are cloned under this holder, and the host's shop command indexes its
        // children in order.
        var itemsHolder = Child("ShopItems", canvas);
        // Both panels start inactive, so the host lists them and reaches their close buttons only
        // after something activates them.
        var tutorialPanel = Child("TutorialPanel", canvas, false);
        var notEnoughMoneyPanel = Child("NotEnoughMoneyPanel", canvas, false);
        // The host's click command finds each button by these names.
        UIButton("Play", canvas, gameManager.StartGame);
        UIButton("GameOver", canvas, gameManager.GameOver);
        UIButton("Restart", canvas, () => gameManager.RestartGame());
        UIButton("Banner", canvas, adManager.Banner);
        UIButton("HideBanner", canvas, adManager.HideBanner);
        UIButton("Interstitial", canvas, adManager.Inter);
        UIButton("Rewarded", canvas, adManager.Reward);
        UIButton("CloseTutorial", tutorialPanel, () => tutorialPanel.SetActive(false));
        UIButton("CloseNotEnoughMoney", notEnoughMoneyPanel, () => notEnoughMoneyPanel.SetActive(false));

        // The host finds Board and MovableTiles by these names to print the grid.
        var boardObject = new GameObject("Board");
        var inputTiles = Child("InputTiles", boardObject);
        var movableTiles = Child("MovableTiles", boardObject);
        var board = boardObject.AddComponent<Board>();
        var boardSetting = boardObject.AddComponent<BoardSetting>();
        var miscSetting = boardObject.AddComponent<MiscSetting>();
        var countDownTimer = boardObject.AddComponent<CountDownTimer>();
        var boardSizeUpdater = Set(boardObject.AddComponent<BoardSizeUpdater>(), "boardSetting", boardSetting, "miscSetting", miscSetting);
        var boardLevelHandler = Set(boardObject.AddComponent<BoardLevelHandler>(), "boardSetting", boardSetting, "miscSetting", miscSetting);
        var boardMovement = Set(boardObject.AddComponent<BoardMovement>(), "boardSetting", boardSetting);
        var boardSpawner = Set(boardObject.AddComponent<BoardSpawner>(), "boardSetting", boardSetting);
        Set(boardObject.AddComponent<BoardSoundEffectPlayer>(), "boardSetting", boardSetting);
        Set(boardObject.AddComponent<PlayerController>(), "boardSetting", boardSetting);
        var tilePrefabUpdater = boardObject.AddComponent<TilePrefabUpdater>();

        // Ties the board components together. With spawnDelayTime 0.05, a 3 by 3 level waits nine
        // times, about 0.45 seconds in all. Each old movable tile removed before it adds 0.02. The
        // templates are Tile components, so cloning one copies its whole object.
        Set(boardSetting, "board", board, "boardLevelHandler", boardLevelHandler, "boardMovement", boardMovement,
            "boardSizeUpdater", boardSizeUpdater, "boardSpawner", boardSpawner, "bottomSpace", 0f, "sideSpace", 0.3f,
            "boardLevels", new List<BoardLevel> { Level(10, 2, 3), Level(20, 3, 1) },
            "nextBoardRequestDelayTime", 0.5f, "gameOverDelayTime", 1f,
            "inputTilesHolder", inputTiles.transform, "movableTilesHolder", movableTiles.transform,
            "inputTilePrefab", inputTile, "movableTilePrefab", movableTile,
            "spawnDelayTime", 0.05f, "destroyDelayTime", 0.02f, "moveTime", 0.3f, "moveDelayTime", 0.05f);
        // The strings must match the fields exactly as declared, rewardAmout included, or Set
        // fails.
        Set(miscSetting, "mainCamera", mainCamera, "cameraBoundary", cameraBoundary, "countDownTimer", countDownTimer,
            "timeSlider", timeSlider, "coinPrefab", coin, "rewardAmout", 5, "coinSpawnRate", 0.5f, "tutorialPanel", tutorialPanel);
        // Three skins priced 0, 10 and 50, each under its own preferences key. The cloned shop
        // buttons show them in this order.
        Set(boardObject.AddComponent<ShopUIController>(), "boardSetting", boardSetting, "tilePrefabUpdater", tilePrefabUpdater,
            "shopItems", new List<ShopItem>
            {
                Item(0, "DEFAULT_ITEM", "Apple", deathEffect, new Color(0.5f, 1, 0.5f)),
                Item(10, "ITEM_BERRY", "Berry", deathEffect, new Color(0.5f, 0.5f, 1)),
                Item(50, "ITEM_CHERRY", "Cherry", deathEffect, new Color(1, 0.5f, 0.5f))
            },
            "shopButtonPrefab", shopButton, "itemsHolder", itemsHolder.transform,
            "disableColor", new Color(0.5f, 0.5f, 0.5f), "notEnoghtMoneyPanel", notEnoughMoneyPanel);
    }
}
