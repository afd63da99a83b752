/*
 * Turns a click on an outer layout into a slide toward the middle layout. For the clicked layout
 * it gathers each tile's TileMovement, finds the distance to the middle, tries every step count
 * that could carry the tiles into it, and picks the furthest step reached before a blocked one. It
 * then starts the staggered animation and at once reports Success or Fail with the middle
 * coordinates the tiles take. Each layout can be clicked once per board, because clickedLayout is
 * replaced on every next-board request, and canMoveTile follows the spawner's ready signal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FitIt2D
{
    public class BoardMovement : MonoBehaviour
    {
        [SerializeField] private BoardSetting boardSetting;
        
        private Board board;

        public Action<TileMovement.MoveType, List<IntVector2>> OnALayoutFinishMoving;
        
        private List<LayoutPosition> clickedLayout;
        private Action<BoardLevel> OnNextBoardRequestHandler;
        private bool canMoveTile;


        /// <summary>
        /// Result of trying one step count. fullyEnterMiddleLayout is false if any tile would not
        /// land in the middle, blocked is true if a landing cell is already taken, and
        /// validCoordinates is null whenever blocked.
        /// </summary>
        protected struct MoveInfo
        {
            public int moveSteps;
            public bool fullyEnterMiddleLayout;
            public bool blocked;
            public List<IntVector2> validCoordinates;

            public MoveInfo(bool fullyEnterMiddleLayout, bool blocked, int moveSteps, List<IntVector2> validCoordinates)
            {
                this.moveSteps = moveSteps;
                this.fullyEnterMiddleLayout = fullyEnterMiddleLayout;
                this.blocked = blocked;
                this.validCoordinates = validCoordinates;
            }

            public override string ToString()
            {
                return $"moveSteps = {moveSteps}" +
                       $", fullyEnterMiddleLayout = {fullyEnterMiddleLayout}" +
                       $", blocked = {blocked}";
            }
        }
        
        protected virtual void Awake()
        {
            board = boardSetting.Board;
            
            OnNextBoardRequestHandler = _ =>
            {
                clickedLayout = new List<LayoutPosition>();
            };

            // Subscribe
            BoardLevelHandler.OnNextBoardRequest += OnNextBoardRequestHandler;
            TileInputReceiver.OnATileClicked += OnATileClickedHandle;

            OnALayoutFinishMoving += (_, __) => { };
        }

        private void OnEnable()
        {
            BoardSpawner.FinishSpawnerMovable += SetCanMoveTile;
        }

        private void OnDisable()
        {
            BoardSpawner.FinishSpawnerMovable -= SetCanMoveTile;
        }

        private void SetCanMoveTile(bool isMovable)
        {
            canMoveTile = isMovable;
        }


        protected virtual void OnDestroy()
        {
            BoardLevelHandler.OnNextBoardRequest -= OnNextBoardRequestHandler;
            TileInputReceiver.OnATileClicked -= OnATileClickedHandle;
        }

        /// <summary>
        /// Clicks are ignored outside Playing, before the spawner signals readiness, on middle or
        /// unassigned tiles, and on a layout already moved on this board. The layout is recorded
        /// before the move is computed, so even a failing move uses that layout up.
        /// </summary>
        private void OnATileClickedHandle(Tile clickedTile)
        {
            if (GameManager.Instance.GameState != GameState.Playing || !canMoveTile)
                return;
            
            if(clickedTile.LayoutPosition == LayoutPosition.None || clickedTile.LayoutPosition == LayoutPosition.Middle)
                return;

            if(clickedLayout.Contains(clickedTile.LayoutPosition))
                return;

            clickedLayout.Add(clickedTile.LayoutPosition);

            var layoutTiles = board.GetMovableTilesFromLayoutPosition(clickedTile.LayoutPosition);
            var tilesMovement = GetTilesMovementComponentList(layoutTiles);
            var availableMove = GetAvailableMoveInfo(layoutTiles, clickedTile.LayoutPosition, tilesMovement);
            var moveType = availableMove.fullyEnterMiddleLayout ? TileMovement.MoveType.Success : TileMovement.MoveType.Fail;
            
            StartCoroutine(MoveAllTiles(tilesMovement, availableMove, moveType));
            
            // Raised right after the coroutine starts, so listeners update board state while the
            // tiles are still animating. On Success validCoordinates is not null, because only an
            // unblocked step can yield Success.
            OnALayoutFinishMoving.Invoke(moveType, availableMove.validCoordinates);
        }

        /// <summary>
        /// Tiles start one after another in list order, MoveDelayTime apart, and all use the same
        /// step count.
        /// </summary>
        protected virtual IEnumerator MoveAllTiles(List<TileMovement> tilesMovement, MoveInfo availableMove, TileMovement.MoveType moveType)
        {
            foreach (var tileMovement in tilesMovement)
            {
                tileMovement.Move(availableMove.moveSteps, board.TileSize.x, moveType, board.GridSize);
                yield return new WaitForSeconds(boardSetting.MoveDelayTime);
            }
        }

        private MoveInfo GetAvailableMoveInfo(Tile[,] tilesInClickedLayout, LayoutPosition clickedLayout, List<TileMovement> tilesMovement)
        {
            Queue<MoveInfo> allMoveInfos = new Queue<MoveInfo>();
            
            // The distance from the layout to middle layout
            var middleLayoutStepDistance = GetStepDistanceFromMiddleLayout(tilesInClickedLayout, clickedLayout);
            
            // Start at the step where all tiles completely enter the middle layout, then end when
            //   all tiles completely go over the middle layout
            for (int step = middleLayoutStepDistance + 1; step <= board.GridSize + middleLayoutStepDistance; step++)
            {
                allMoveInfos.Enqueue(GetMoveInfoWithStep(tilesMovement, step, middleLayoutStepDistance));
            }

            // The loop adds GridSize entries, so the queue is empty only when GridSize is 0 or
            // less.
            if(allMoveInfos.Count <= 0)
                throw new Exception("empty allMoveInfos");
            
            // Take the steps that does't block any other tiles and is the nearest to middle layout
            // Return (n - 1) move steps
            MoveInfo lastMove = allMoveInfos.Dequeue();
            // If even the first step into the middle is blocked, the tiles move only the free
            // distance up to the middle's edge, and the move reports Fail with no coordinates.
            if(lastMove.blocked)
                return new MoveInfo(false, true, middleLayoutStepDistance , null);
                    
            // Example: GridSize 3 and distance 1 try steps 2, 3 and 4. If step 2 is free and step
            // 3 is blocked, step 2 is returned; if none is blocked, step 4 is returned. The
            // returned step's fullyEnter flag then decides Success or Fail.
            while (allMoveInfos.Count > 0)
            {
                var nextMove = allMoveInfos.Dequeue();
                if (nextMove.blocked)
                    return lastMove;

                lastMove = nextMove;
            }

            return lastMove;
        }

        private MoveInfo GetMoveInfoWithStep(List<TileMovement> tilesMovement, int moveStep, int middleLayoutStepDistance)
        {
            var validCoordinates = new List<IntVector2>();
            var fullyEnter = true;
            
            // Get the position if these tiles moved
            foreach (var tileMovement in tilesMovement)
            {
                if (tileMovement == null)
                    throw new ArgumentNullException("One of the tiles doesn't have TileMovement component.");

                // A tile that cannot land in the middle at this step marks the whole move as not
                // fully entering, but the other tiles are still checked for collisions.
                if (!tileMovement.CanEnterMiddleLayout(moveStep, board.GridSizeMaxIndex))
                {
                    fullyEnter = false;
                    continue;
                }

                var coordinate = tileMovement.GetNewCoordinateWihMoveSteps(moveStep,
                    middleLayoutStepDistance, board.GridSize);
                
                validCoordinates.Add(coordinate);
            }

            // Check if any of coordinates is being occupied in middle layout.
            foreach (var coordinate in validCoordinates)
            {
                try
                {
                    // One taken cell is enough to block the step, and the collected coordinates
                    // are dropped.
                    if (board.MiddleExistCheck[coordinate.x, coordinate.y])
                        return new MoveInfo(fullyEnter, true, moveStep, null);
                }
                catch (IndexOutOfRangeException)
                {
                    // An out-of-range coordinate is logged with its value and rethrown, so the
                    // click handler stops before reporting any move.
                    Debug.LogError("Catched an IndexOutOfRangeException at: " + coordinate);
                    throw;
                }
            }

            return new MoveInfo(fullyEnter, false, moveStep, validCoordinates);
        }

        /// <summary>
        /// Each case picks the MathExtension count of free columns or rows on the edge of the
        /// clicked layout that faces the middle: the right edge of Left, the left edge of Right,
        /// the bottom of Top and the top of Bottom. That count is the number of steps the tiles
        /// travel before reaching the middle.
        /// </summary>
        private int GetStepDistanceFromMiddleLayout(Tile[,] tilesInClickedLayout, LayoutPosition clickedLayoutPosition)
        {
            switch (clickedLayoutPosition)
            {
                case LayoutPosition.None:
                    throw new ArgumentException("Unexpected LayoutPosition: " + clickedLayoutPosition);
                case LayoutPosition.Left:
                    return MathExtension.GetFreeColumnFromRight(tilesInClickedLayout);
                case LayoutPosition.Right:
                    return MathExtension.GetFreeColumnFromLeft(tilesInClickedLayout);
                case LayoutPosition.Top:
                    return MathExtension.GetFreeRowFromBottom(tilesInClickedLayout);
                case LayoutPosition.Bottom:
                    return MathExtension.GetFreeRowFromTop(tilesInClickedLayout);
                case LayoutPosition.Middle:
                    throw new ArgumentException("Unexpected LayoutPosition: " + clickedLayoutPosition);
                default:
                    throw new ArgumentException("Unexpected LayoutPosition: " + clickedLayoutPosition);
            }
        }
        
        
        private List<TileMovement> GetTilesMovementComponentList(Tile[,] tilesInClickedLayout)
        {
            var tilesMovement = new List<TileMovement>();
            
            // foreach walks a 2D array row by row, with the last index changing fastest, and this
            // sets the animation order in MoveAllTiles.
            foreach (var tile in tilesInClickedLayout)
            {
                if (tile == null)
                    continue;
                
                var tileMovement = tile.gameObject.GetComponent<TileMovement>();
                if (tileMovement == null)
                {
                    Debug.LogError("There is no TileMovement component in this tile.");
                    continue;
                }

                // MoveTime is copied onto each tile at click time, so a changed BoardSetting value
                // applies from the next move on.
                tileMovement.MoveTime = boardSetting.MoveTime;
                tilesMovement.Add(tileMovement);
            }

            
            return tilesMovement;
        }
    }
}
