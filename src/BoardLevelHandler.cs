/*
 * Drives level progress. It asks for boards through the static OnNextBoardRequest event, marks
 * middle cells as filled when a layout moves in successfully, and detects when the middle is full.
 * A cleared board stops the timer, may grant a coin, advances to the next BoardLevel once the
 * current one's Length is used up, and requests another board after the move animation delay. A
 * failed move or a timeout raises OnBoardFail after GameOverDelayTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FitIt2D
{
    public class BoardLevelHandler : MonoBehaviour
    {
        [SerializeField] private BoardSetting boardSetting;
        [SerializeField] private MiscSetting miscSetting;
        
        // Request next board when this event is called
        public static Action<BoardLevel> OnNextBoardRequest;

        public Action OnBoardFail;
    

        private BoardMovement boardMovement;
        private Board board;
        
        /// <summary>
        /// Index into BoardLevels; it is only incremented while it is below the last index, so it
        /// never passes the last entry.
        /// </summary>
        private int boardLevelsIndex;
        /// <summary>
        /// Boards still to clear at the current level before moving on.
        /// </summary>
        private int nextLevelCountDown;


        protected virtual void Awake()
        {
            board = boardSetting.Board;
            boardMovement = boardSetting.BoardMovement;

            // prevent NullReferenceException
            OnNextBoardRequest += _ => { };
            OnBoardFail += () => { };
            
            boardLevelsIndex = 0;
            
            // Subscribe
            boardMovement.OnALayoutFinishMoving += OnALayoutFinishMovingHandle;
            BoardSpawner.FinishSpawnerMovable += StartCountDown;
            miscSetting.CountDownTimer.OnTimeOut += () =>
            {
                // Running out of time fails the board the same way as a failed move.
                if (GameManager.Instance.GameState == GameState.Playing)
                    StartCoroutine(CallBoardFailedEvent());
            };
        }

        protected virtual void OnDestroy()
        {
            BoardSpawner.FinishSpawnerMovable -= StartCountDown;
        }

        /// <summary>
        /// The timer starts only when the spawner reports a ready board, using the current level's
        /// TotalTime.
        /// </summary>
        private void StartCountDown(bool isBoardReady)
        {
            if (isBoardReady)
                miscSetting.CountDownTimer.StartCountDown(boardSetting.BoardLevels[boardLevelsIndex].TotalTime, miscSetting.TimeSlider);
        }

        public void StartNewGame()
        {
            nextLevelCountDown = boardSetting.BoardLevels[boardLevelsIndex].Length;
            OnNextBoardRequest.Invoke(boardSetting.BoardLevels[boardLevelsIndex]);

            // The tutorial opens on the first game only.
            if (!PlayerPrefs.HasKey(miscSetting.FirstTimePlayKey))
            {
                miscSetting.TutorialPanel.SetActive(true);
                PlayerPrefs.SetInt(miscSetting.FirstTimePlayKey, 0);
            }
        }


        private void OnALayoutFinishMovingHandle(TileMovement.MoveType moveType, List<IntVector2> coordinates)
        {
            switch (moveType)
            {
                case TileMovement.MoveType.Success:
                {
                    foreach (var coordinate in coordinates)
                    {
                        // A cell that is already set means overlapping coordinates were reported.
                        // The whole update is then abandoned without running the finish check, and
                        // cells set earlier in this loop stay set.
                        if (board.MiddleExistCheck[coordinate.x, coordinate.y])
                        {
                            Debug.LogError("Success move logic error, duplicated coordinate.");
                            return;
                        }

                        board.MiddleExistCheck[coordinate.x, coordinate.y] = true;
                    }
                
                    BoardFinishCheck();
                    break;
                }
                case TileMovement.MoveType.Fail:
                    miscSetting.CountDownTimer.StopCountDown();
                    StartCoroutine(CallBoardFailedEvent());
                    break;
            }
        }
        
        /// <summary>
        /// Returns at the first empty middle cell, so everything below runs only when every cell is
        /// filled.
        /// </summary>
        public void BoardFinishCheck()
        {
            var allGrid = board.MiddleExistCheck;
            var row = allGrid.GetLength(0);
            var column = allGrid.GetLength(1);
        
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < column; j++)
                {
                    if (!allGrid[i, j])
                        return;
                }    
            }

            miscSetting.CountDownTimer.StopCountDown();
            nextLevelCountDown--;

            if (UnityEngine.Random.value < miscSetting.CoinSpawnRate)
            {
                // The coin appears half a layout group away on both axes from the middle layout's
                // first position, and the reward is added in the same random draw.
                Instantiate(miscSetting.CoinPrefab, board.MidFirstPos + Vector2.one * (board.LayoutGroupSize / 2), Quaternion.identity);
                CoinManager.Instance.AddCoins(miscSetting.RewardAmout);
            }

            // Example: levels with Length 2 and 3. After the second clear the countdown reaches 0,
            // the index moves to 1 and the countdown becomes 3. On the last level the index stays,
            // the countdown drops below 0 and never equals 0 again, so that level repeats for
            // every later board.
            if (nextLevelCountDown == 0 &&
                boardLevelsIndex < boardSetting.BoardLevels.Count - 1)
            {
                boardLevelsIndex++;
                nextLevelCountDown = boardSetting.BoardLevels[boardLevelsIndex].Length;
            }

            StartCoroutine(RequestNextBoard());
        }
        
        private IEnumerator CallBoardFailedEvent()
        {
            yield return new WaitForSeconds(boardSetting.GameOverDelayTime);
            OnBoardFail.Invoke();
        }
        
        private IEnumerator RequestNextBoard()
        {
            // The first wait covers one MoveDelayTime plus the move time of the animation. No
            // board is requested if the game has ended in the meantime.
            yield return new WaitForSeconds(boardSetting.MoveDelayTime + boardSetting.MoveTime);
            yield return new WaitForSeconds(boardSetting.NextBoardRequestDelayTime);
            if (GameManager.Instance.GameState != GameState.GameOver)
                OnNextBoardRequest.Invoke(boardSetting.BoardLevels[boardLevelsIndex]);
        }
    }
}
