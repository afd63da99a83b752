using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// The player's coins, kept in PlayerPrefs so that they outlive the scene reload of a restart.
    /// </summary>
    public class CoinManager : Singleton<CoinManager>
    {
        [SerializeField] private string coinsKey = "COINS";

        public int Coins => PlayerPrefs.GetInt(coinsKey);

        public void AddCoins(int amount)
        {
            PlayerPrefs.SetInt(coinsKey, Coins + amount);
        }

        public void RemoveCoins(int amount)
        {
            PlayerPrefs.SetInt(coinsKey, Coins - amount);
        }
    }
}
