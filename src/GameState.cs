/*
 * Names five game phases, from preparation through play and pause to game over.
 */
namespace FitIt2D
{
    /// <summary>
    /// 游戏的阶段枚举
    /// </summary>
    public enum GameState
    {
        Prepare,        
        Playing,        
        Paused,         
        PreGameOver,    
        GameOver,       
    }
}
