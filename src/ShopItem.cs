/*
 * Defines a purchasable cosmetic as a ScriptableObject asset: price, display sprite, death effect
 * and success color. Ownership is stored in PlayerPrefs as the mere presence of the item's key.
 * Purchase writes that key after deducting coins through CoinManager.
 */
using UnityEngine;
#pragma warning disable 0649

namespace FitIt2D
{
    [CreateAssetMenu(fileName = "ShopItem", menuName = "ScriptableObject/ShopItems", order = 1)]
    public class ShopItem : ScriptableObject
    {
        [SerializeField]
        private int price;
        [SerializeField]
        private string playerPrefsKey;
        [SerializeField]
        private Sprite displaySprite;//Ảnh của nó
        [SerializeField]
        private GameObject deathEffectParticle;//Hiệu ứng bùm màu
        [SerializeField]
        private Color moveSuccessColor;

        public bool IsOwned
        {
            // Only the key's existence counts; the stored value is never read.
            get { return PlayerPrefs.HasKey(playerPrefsKey); }
        }

        public int Price
        {
            get { return price; }
        }

        public virtual Sprite DisplaySprite// ảnh là chính nó
        {
            get { return displaySprite; }
        }

        public GameObject DeathEffectParticle // Hiệu ứng của chính nó
        {
            get { return deathEffectParticle; }
        }

        public string PlayerPrefsKey
        {
            get { return playerPrefsKey; }
        }

        public Color MoveSuccessColor
        {
            get { return moveSuccessColor; }
        }

        /// <summary>
        /// Return true if has sufficient coins to buy
        /// </summary>
        public bool Purchase()
        {
            // A balance equal to the price is enough; for example, 50 coins buys a 50-coin item
            // and leaves 0.
            if (CoinManager.Instance.Coins >= price)
            {
                CoinManager.Instance.RemoveCoins(price);
                // The value 0 is arbitrary; writing the key is what marks the item owned.
                PlayerPrefs.SetInt(playerPrefsKey, 0);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Editor-time checks: a negative price logs an error, while a missing key, sprite or
        /// effect only logs a warning.
        /// </summary>
        protected virtual void OnValidate()
        {
            if (price < 0)
            {
                Debug.LogError("Detected a negative price in this ShopItem: " + name);
            }

            if (string.IsNullOrEmpty(playerPrefsKey))
            {
                Debug.LogWarning("You haven't set the PlayerPrefsKey in this ShopItem: " + name);
            }

            if (displaySprite == null)
            {
                Debug.LogWarning("You haven't set the DisplaySprite in this ShopItem: " + name);
            }

            if (deathEffectParticle == null)
            {
                Debug.LogWarning("You haven't set the DeathEffectParticle in this ShopItem: " + name);
            }
        }
    }
}
