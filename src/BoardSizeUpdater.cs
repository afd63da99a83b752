/*
 * Computes where each of the five layouts starts from the camera's visible bounds, once in Awake.
 * The board is a plus shape three layout groups wide: Top sits in the middle column, Left, Middle
 * and Right are one group lower, and Bottom is two groups lower.
 */
using UnityEngine;

namespace FitIt2D
{
    public class BoardSizeUpdater : MonoBehaviour
    {
        [SerializeField] protected BoardSetting boardSetting;
        [SerializeField] private MiscSetting miscSetting;

        private CameraBoundary cameraBoundary;


        protected virtual void Awake()
        {
            cameraBoundary = miscSetting.CameraBoundary;
            CalculateSpawnFirstPositions(boardSetting.Board);
        }

        // Calculate the first positions of all layout of the board
        protected virtual void CalculateSpawnFirstPositions(Board board)
        {
            // Example: a camera 9 units wide with SideSpace 0.5 gives (9 - 1) / 3 ≈ 2.67 per
            // group. With Left at -4.5, Top's x then becomes -4.5 + 2.67 + 0.5 ≈ -1.33.
            board.LayoutGroupSize = ((cameraBoundary.Width - (boardSetting.SideSpace * 2)) / 3);
            
            // Top
            board.TopFirstPos = new Vector2(
                cameraBoundary.Left + (board.LayoutGroupSize + boardSetting.SideSpace),
                ((cameraBoundary.Bottom + cameraBoundary.Top) / 2) + boardSetting.BottomSpace);

            // On screens wider than 0.7 width per height, Top is raised by one world unit, and
            // since every other position is derived from Top the whole board moves with it.
            if ((float)Screen.width / Screen.height > 0.7f)
            { 
                board.TopFirstPos = new Vector2(board.TopFirstPos.x, board.TopFirstPos.y + 1);
            }

            // Bottom
            board.BottomFirstPos = new Vector2(board.TopFirstPos.x,
                board.TopFirstPos.y - (board.LayoutGroupSize * 2));
            
            // Left
            board.LeftFirstPos = new Vector2(board.TopFirstPos.x - board.LayoutGroupSize,
                board.TopFirstPos.y - board.LayoutGroupSize);
            
            // Right
            board.RightFirstPos = new Vector2(board.TopFirstPos.x + board.LayoutGroupSize,
                board.TopFirstPos.y - board.LayoutGroupSize);
            
            // Middle
            board.MidFirstPos = new Vector2(board.TopFirstPos.x, board.TopFirstPos.y - board.LayoutGroupSize);
        }
    }
}
