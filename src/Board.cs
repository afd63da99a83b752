/*
 * Holds the shared state of one board: the measured layout geometry, five grids of input
 * transforms (top, bottom, left, right, middle), four grids of movable tiles for the outer
 * layouts, and a bool grid marking which middle cells are filled. Every array starts null, so the
 * allocation methods must run before the getters or clear methods are used. Other components look
 * up a layout's grid through the LayoutPosition switch methods and read or write its cells
 * directly, so the returned arrays are the board's own storage.
 */
using System;
using UnityEngine;

namespace FitIt2D
{
    public class Board : MonoBehaviour
    {
        public float LayoutGroupSize { get; set; }
        public int GridSize { get; set; }
        /// <summary>
        /// For a 3x3 board this is 2, the last valid row or column index; it is -1 while GridSize
        /// is still 0.
        /// </summary>
        public int GridSizeMaxIndex => GridSize - 1;
        public Vector2 TileSize { get; set; }
        public Vector2 TopFirstPos { get; set; }
        public Vector2 BottomFirstPos { get; set; }
        public Vector2 LeftFirstPos { get; set; }
        public Vector2 RightFirstPos { get; set; }
        public Vector2 MidFirstPos { get; set; }
        /// <summary>
        /// True where a middle cell is already taken; movement code reads it to detect blocked
        /// moves, and the level handler sets cells after each successful move.
        /// </summary>
        public bool[,] MiddleExistCheck { get; private set; }

        private Transform[,] topInputLayout;
        private Transform[,] bottomInputLayout;
        private Transform[,] leftInputLayout;
        private Transform[,] rightInputLayout;
        private Transform[,] middleInputLayout;

        private Tile[,] topMovableTiles;
        private Tile[,] bottomMovableTiles;
        private Tile[,] leftMovableTiles;
        private Tile[,] rightMovableTiles;

        /// <summary>
        /// Replaces the four outer tile grids and the middle occupancy grid with empty gridSize x
        /// gridSize arrays, dropping all previous contents; this is the only method here that sets
        /// GridSize.
        /// </summary>
        public void UpdateMovablesTiles(int gridSize)
        {
            GridSize = gridSize;

            topMovableTiles = new Tile[gridSize, gridSize];
            bottomMovableTiles = new Tile[gridSize, gridSize];
            leftMovableTiles = new Tile[gridSize, gridSize];
            rightMovableTiles = new Tile[gridSize, gridSize];
            MiddleExistCheck = new bool[gridSize, gridSize];
        }
        
        /// <summary>
        /// Replaces the input grids but leaves GridSize unchanged, so callers must keep both sizes
        /// consistent themselves.
        /// </summary>
        public void UpdateInputTile(int gridSize)
        {
            topInputLayout = new Transform[gridSize, gridSize];
            bottomInputLayout = new Transform[gridSize, gridSize];
            leftInputLayout = new Transform[gridSize, gridSize];
            rightInputLayout = new Transform[gridSize, gridSize];
            middleInputLayout = new Transform[gridSize, gridSize];
        }

        public Transform[,] GetInputLayoutFromLayoutPosition(LayoutPosition layoutPosition)
        {
            switch (layoutPosition)
            {
                case LayoutPosition.None:
                    throw new ArgumentException("Unexpected layoutPosition: " + layoutPosition);
                case LayoutPosition.Left:
                    return leftInputLayout;
                case LayoutPosition.Right:
                    return rightInputLayout;
                case LayoutPosition.Top:
                    return topInputLayout;
                case LayoutPosition.Bottom:
                    return bottomInputLayout;
                case LayoutPosition.Middle:
                    return middleInputLayout;
                default:
                    throw new ArgumentException("Unexpected layoutPosition: " + layoutPosition);
            }
        }

        /// <summary>
        /// The middle layout has no Tile grid because its contents exist only as MiddleExistCheck
        /// flags, so Middle is rejected here just like None.
        /// </summary>
        public Tile[,] GetMovableTilesFromLayoutPosition(LayoutPosition layoutPosition)
        {
            switch (layoutPosition)
            {
                case LayoutPosition.None:
                    throw new ArgumentException("Unexpected layoutPosition: " + layoutPosition);
                case LayoutPosition.Left:
                    return leftMovableTiles;
                case LayoutPosition.Right:
                    return rightMovableTiles;
                case LayoutPosition.Top:
                    return topMovableTiles;
                case LayoutPosition.Bottom:
                    return bottomMovableTiles;
                case LayoutPosition.Middle:
                    throw new ArgumentException("Unexpected layoutPosition: " + layoutPosition);
                default:
                    throw new ArgumentException("Unexpected layoutPosition: " + layoutPosition);
            }
        }

        public void ClearAllInputLayouts()
        {
            // Array.Clear resets every cell of a 2D array to its default (null here) in place and
            // keeps the allocated size.
            Array.Clear(topInputLayout, 0, topInputLayout.Length);
            Array.Clear(bottomInputLayout, 0, bottomInputLayout.Length);
            Array.Clear(leftInputLayout, 0, leftInputLayout.Length);
            Array.Clear(rightInputLayout, 0, rightInputLayout.Length);
            Array.Clear(middleInputLayout, 0, middleInputLayout.Length);
        }
        
        public void ClearAllMovableTiles()
        {
            Array.Clear(topMovableTiles, 0, topMovableTiles.Length);
            Array.Clear(bottomMovableTiles, 0, bottomMovableTiles.Length);
            Array.Clear(leftMovableTiles, 0, leftMovableTiles.Length);
            Array.Clear(rightMovableTiles, 0, rightMovableTiles.Length);
            // Occupancy is cleared together with the tiles, so the next board starts with an empty
            // middle.
            Array.Clear(MiddleExistCheck, 0, MiddleExistCheck.Length);
        }

        public void ClearAll()
        {
            ClearAllInputLayouts();
            ClearAllMovableTiles();
        }
    }
}
