/*
 * Builds each board that BoardLevelHandler asks for. A request starts a coroutine that raises
 * FinishSpawnerMovable with false, removes the previous tiles, waits for a grid of the level's
 * size, then resizes or clears Board's tile arrays. It then fills every cell: five input tiles,
 * one per layout, plus a movable tile in each side layout whose grid lists that cell. It waits
 * between cells and raises true when done. Tiles go both into Board's arrays and into this class's
 * own lists, which the next cleanup walks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// Spawns each requested board: the input tiles of all five layouts and the movable tiles of a
    /// random precomputed grid, one cell after another.
    /// </summary>
    public class BoardSpawner : MonoBehaviour
    {
        [SerializeField] private BoardSetting boardSetting;

        // Raised with false when a board starts spawning and with true once it can be played.
        public static Action<bool> FinishSpawnerMovable;

        /// <summary>
        /// The order in which a cell's five tiles are placed.
        /// </summary>
        private static readonly LayoutPosition[] AllLayouts =
        {
            LayoutPosition.Left, LayoutPosition.Right, LayoutPosition.Top, LayoutPosition.Bottom, LayoutPosition.Middle
        };

        private readonly List<GameObject> inputTiles = new List<GameObject>();
        private readonly List<GameObject> movableTiles = new List<GameObject>();
        private Board board;

        protected virtual void Awake()
        {
            board = boardSetting.Board;
            BoardLevelHandler.OnNextBoardRequest += OnNextBoardRequestHandle;
        }

        protected virtual void OnDestroy()
        {
            // The event is static and outlives this component, so the handler has to be removed
            // here.
            BoardLevelHandler.OnNextBoardRequest -= OnNextBoardRequestHandle;
        }

        private void OnNextBoardRequestHandle(BoardLevel boardLevel)
        {
            StartCoroutine(SpawnBoard(boardLevel));
        }

        private IEnumerator SpawnBoard(BoardLevel boardLevel)
        {
            FinishSpawnerMovable?.Invoke(false);

            // Input tiles go at once. Movable tiles go one at a time with DestroyDelayTime
            // between, so eight of them at 0.02 take about 0.16 seconds.
            inputTiles.ForEach(tile => Destroy(tile));
            inputTiles.Clear();
            foreach (var tile in movableTiles)
            {
                Destroy(tile);
                yield return new WaitForSeconds(boardSetting.DestroyDelayTime);
            }
            movableTiles.Clear();

            // The restart path asks for a board in the first frame, before the data has loaded.
            Grid grid;
            // Polls once a frame until a grid of this size is available.
            while ((grid = BoardDataProvider.Instance.GetRandomGrid(boardLevel.GridSize)) == null)
                yield return null;

            int gridSize = boardLevel.GridSize;
            // The arrays are rebuilt only when the size changes. A board of the same size reuses
            // them after ClearAll.
            if (board.GridSize != gridSize)
            {
                board.UpdateMovablesTiles(gridSize);
                board.UpdateInputTile(gridSize);
            }
            else
            {
                board.ClearAll();
            }
            // Tiles are square: with a LayoutGroupSize of 3, a 3 by 3 grid gives 1 by 1 tiles.
            board.TileSize = Vector2.one * (board.LayoutGroupSize / gridSize);

            for (int x = 0; x < gridSize; x++)
            {
                for (int y = 0; y < gridSize; y++)
                {
                    foreach (var layout in AllLayouts)
                    {
                        board.GetInputLayoutFromLayoutPosition(layout)[x, y] =
                            SpawnTile(boardSetting.InputTilePrefab, boardSetting.InputTilesHolder, layout, x, y, inputTiles).transform;

                        // Middle gets input tiles only. Contains compares IntVector2 values by x
                        // and y.
                        if (layout != LayoutPosition.Middle && grid.GetCells(layout).Contains(new IntVector2(x, y)))
                            board.GetMovableTilesFromLayoutPosition(layout)[x, y] =
                                SpawnTile(boardSetting.MovableTilePrefab, boardSetting.MovableTilesHolder, layout, x, y, movableTiles);
                    }

                    // One wait per cell, so a grid of size N takes N squared waits.
                    yield return new WaitForSeconds(boardSetting.SpawnDelayTime);
                }
            }

            FinishSpawnerMovable?.Invoke(true);
        }

        // A layout's first position is its lower-left corner.
        private Tile SpawnTile(Tile prefab, Transform holder, LayoutPosition layout, int x, int y, List<GameObject> spawned)
        {
            var tile = Instantiate(prefab, holder);
            // Centres the tile in its cell. With 0.5 tiles, cell (1, 0) sits 0.75 right of and
            // 0.25 above the layout's first position.
            tile.transform.position = GetFirstPosition(layout) +
                                      new Vector2((x + 0.5f) * board.TileSize.x, (y + 0.5f) * board.TileSize.y);
            tile.LayoutPosition = layout;
            tile.Coordinate = new IntVector2(x, y);
            spawned.Add(tile.gameObject);
            return tile;
        }

        private Vector2 GetFirstPosition(LayoutPosition layout)
        {
            switch (layout)
            {
                case LayoutPosition.Left:
                    return board.LeftFirstPos;
                case LayoutPosition.Right:
                    return board.RightFirstPos;
                case LayoutPosition.Top:
                    return board.TopFirstPos;
                case LayoutPosition.Bottom:
                    return board.BottomFirstPos;
                default:
                    // Middle, and any other value, falls here.
                    return board.MidFirstPos;
            }
        }
    }
}
