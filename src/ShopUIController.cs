/*
 * Builds the shop list at startup with one button per ShopItem and marks one item as in use. The
 * key of the item in use is saved in PlayerPrefs; on first run the default item is recorded as
 * both owned and current. Each button shows USING, CHOOSE or a price. Choosing or buying an item
 * reskins the movable tile prefab through TilePrefabUpdater, saves the choice and demotes the
 * previous item to CHOOSE.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649

namespace FitIt2D
{
    public class ShopUIController : MonoBehaviour
    {
        [SerializeField]
        private BoardSetting boardSetting;

        [SerializeField]
        private string currentItemKey = "CURRENT_ITEM";

        [SerializeField]
        private TilePrefabUpdater tilePrefabUpdater;

        [SerializeField]
        private List<ShopItem> shopItems;

        [SerializeField]
        private ShopButton shopButtonPrefab;

        [SerializeField]
        private Transform itemsHolder;

        [SerializeField]
        private Color disableColor;

        [SerializeField, Tooltip("Make sure the key here is one of the ShopItem's playerPrefsKey in the shopItems list above.")]
        private string defaultItemKey = "DEFAULT_ITEM";

        [SerializeField]
        private GameObject notEnoghtMoneyPanel;

        /// <summary>
        /// Pair for the item in use. It stays the default pair (null key and button) until
        /// SetupCurrentShopButton first runs.
        /// </summary>
        private KeyValuePair<ShopItem, ShopButton> currentItemInfo;

        protected virtual void OnValidate()
        {
            if (shopItems == null)
            {
                return;
            }

            if (shopItems.Count == 0)
            {
                Debug.LogWarning("Please add at least 1 item into the ShopItemList.");
                return;
            }

            List<string> detectPlayerPrefsKeys = new List<string>();

            // Stops at the first duplicate found, so later duplicates are not reported in the same
            // pass.
            for (int index = 0; index < shopItems.Count; index++)
            {
                if (detectPlayerPrefsKeys.Contains(shopItems[index].PlayerPrefsKey))
                {
                    Debug.LogError("Duplicated PlayerPrefsKey: " + shopItems[index].PlayerPrefsKey +
                                   ". Each shopItem's PlayerPrefsKey should be unique.");
                    return;
                }

                detectPlayerPrefsKeys.Add(shopItems[index].PlayerPrefsKey);
            }
        }

        protected virtual void Start()
        {
            // Seeding only when no current item is saved keeps later launches from overwriting the
            // player's choice. If defaultItemKey matches no listed item's key, no button shows
            // USING.
            if (!PlayerPrefs.HasKey(currentItemKey))
            {
                PlayerPrefs.SetInt(defaultItemKey, 0);
                PlayerPrefs.SetString(currentItemKey, defaultItemKey);
            }

            for (int index = 0; index < shopItems.Count; index++)
            {
                ShopButton shopButton = Instantiate(shopButtonPrefab, itemsHolder);
                shopButton.displayImage.overrideSprite = shopItems[index].DisplaySprite;

                // Every button first gets a click sound. Owned buttons lose it when
                // SetupOwnedShopButton clears listeners, and that method's own handler plays the
                // sound instead.
                shopButton.buyButton.onClick.AddListener(delegate
                {
                    SoundManager.Instance.PlaySound(SoundManager.Instance.clickSound);
                });

                KeyValuePair<ShopItem, ShopButton> itemInfo = new KeyValuePair<ShopItem, ShopButton>(shopItems[index], shopButton);

                // The current item is checked before ownership, so the item in use shows USING
                // rather than CHOOSE.
                if (PlayerPrefs.GetString(currentItemKey).Equals(shopItems[index].PlayerPrefsKey))
                {
                    SetupCurrentShopButton(itemInfo);
                    // Applies the saved choice to the prefab at startup, so tiles match it before
                    // any shop interaction.
                    tilePrefabUpdater.UpdateTilePrefabSprite(boardSetting.MovableTilePrefab.gameObject, shopItems[index]);
                    continue;
                }

                if (shopItems[index].IsOwned)
                {
                    SetupOwnedShopButton(itemInfo);
                    continue;
                }

                SetupUnOwnedButton(itemInfo);
            }
        }


        private void SetupCurrentShopButton(KeyValuePair<ShopItem, ShopButton> itemInfo)
        {
            // Comparing with the default pair tells whether an item was already current; if so,
            // that item is demoted to CHOOSE before this one takes over.
            if (!currentItemInfo.Equals(default(KeyValuePair<ShopItem, ShopButton>)))
            {
                SetupOwnedShopButton(currentItemInfo);
            }

            itemInfo.Value.dislayText.text = "USING";
            itemInfo.Value.coinImg.enabled = false;
            currentItemInfo = itemInfo;
        }

        private void SetupOwnedShopButton(KeyValuePair<ShopItem, ShopButton> itemInfo)
        {
            itemInfo.Value.dislayText.text = "CHOOSE";
            itemInfo.Value.coinImg.enabled = false;
            // Clearing first keeps the button from also running handlers it was given earlier,
            // such as the initial click sound.
            itemInfo.Value.buyButton.onClick.RemoveAllListeners();
            itemInfo.Value.buyButton.onClick.AddListener(delegate
            {
                SetupCurrentShopButton(itemInfo);
                tilePrefabUpdater.UpdateTilePrefabSprite(boardSetting.MovableTilePrefab.gameObject, itemInfo.Key);

                PlayerPrefs.SetString(currentItemKey, itemInfo.Key.PlayerPrefsKey);
                SoundManager.Instance.PlaySound(SoundManager.Instance.clickSound);
            });
        }

        private void SetupUnOwnedButton(KeyValuePair<ShopItem, ShopButton> itemInfo)
        {
            itemInfo.Value.dislayText.text = itemInfo.Key.Price.ToString();
            itemInfo.Value.coinImg.enabled = true;
            itemInfo.Value.displayImage.color = disableColor;
            itemInfo.Value.buyButton.onClick.AddListener(delegate
            {
                if (itemInfo.Key.Purchase())
                {
                    // Drops the purchase and click-sound handlers so a bought item cannot be
                    // bought again. It gets a CHOOSE handler once another item replaces it as
                    // current.
                    itemInfo.Value.buyButton.onClick.RemoveAllListeners();
                    SetupCurrentShopButton(itemInfo);
                    tilePrefabUpdater.UpdateTilePrefabSprite(boardSetting.MovableTilePrefab.gameObject, itemInfo.Key);

                    PlayerPrefs.SetString(currentItemKey, itemInfo.Key.PlayerPrefsKey);
                    itemInfo.Value.displayImage.color = Color.white;
                    SoundManager.Instance.PlaySound(SoundManager.Instance.clickSound);
                }
                else
                {
                    // With too few coins, nothing is deducted and only the panel is shown.
                    notEnoghtMoneyPanel.SetActive(true);
                }
            });
        }

    }
}
