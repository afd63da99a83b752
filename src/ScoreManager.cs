namespace FitIt2D
{
    /// <summary>
    /// Keeps the score of the current game.
    /// </summary>
    public class ScoreManager : Singleton<ScoreManager>
    {
        public int Score { get; private set; }

        public void Reset()
        {
            Score = 0;
        }
    }
}
