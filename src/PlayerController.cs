/*
 * Connects the board to the game flow. A board failure is re-raised as the static PlayerDied
 * event, which GameManager turns into PreGameOver. Entering Playing starts a new board game.
 */
using System;
using UnityEngine;
#pragma warning disable 0649

namespace FitIt2D
{
    public class PlayerController : MonoBehaviour
    {
        [SerializeField]
        private BoardSetting boardSetting;

        public static event Action PlayerDied;

        private void OnEnable()
        {
            GameManager.GameStateChanged += OnGameStateChanged;
            // Requires boardSetting and its BoardLevelHandler to be assigned before this component
            // is enabled.
            boardSetting.BoardLevelHandler.OnBoardFail += Die;
        }

        private void OnDisable()
        {
            GameManager.GameStateChanged -= OnGameStateChanged;
            boardSetting.BoardLevelHandler.OnBoardFail -= Die;
        }

        private void OnGameStateChanged(GameState newState, GameState oldState)
        {
            if (newState == GameState.Playing)
            {
                boardSetting.BoardLevelHandler.StartNewGame();
            }
        }

        public void Die()
        {
            if (PlayerDied != null)
            {
                PlayerDied.Invoke();
            }
        }
    }
}
