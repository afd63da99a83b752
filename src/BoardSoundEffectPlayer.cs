/*
 * Plays sound effects for board events: game over on failure, a move sound on every finished
 * layout move whatever its result, and a clear sound on every next-board request, including the
 * first board of a game. Only the static subscription is removed on destroy.
 */
using UnityEngine;

namespace FitIt2D
{
    public class BoardSoundEffectPlayer : MonoBehaviour
    {
        [SerializeField] private BoardSetting boardSetting;

        private System.Action<BoardLevel> OnNextBoardRequestHandler;
        
        protected virtual void Awake()
        {
            boardSetting.BoardLevelHandler.OnBoardFail += () =>
            {
                SoundManager.Instance.PlaySound(SoundManager.Instance.gameOver, false, true, 1);
            };
            
            boardSetting.BoardMovement.OnALayoutFinishMoving += (_, __) =>
            {
                SoundManager.Instance.PlaySound(SoundManager.Instance.oneMoveSuccess, false, true, 1);
            };

            OnNextBoardRequestHandler = _ =>
            {
                SoundManager.Instance.PlaySound(SoundManager.Instance.oneBoardClear, false, true, 1);
            };

            BoardLevelHandler.OnNextBoardRequest += OnNextBoardRequestHandler;
        }

        protected virtual void OnDestroy()
        {
            BoardLevelHandler.OnNextBoardRequest -= OnNextBoardRequestHandler;
        }
    }
}
