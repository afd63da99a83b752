/*
 * Reskins a tile prefab from a ShopItem by writing its sprite, death effect and success color onto
 * the prefab's components, so copies instantiated afterwards use the new look.
 */
using UnityEngine;
#pragma warning disable 0649

namespace FitIt2D
{
    public class TilePrefabUpdater : MonoBehaviour
    {
        public virtual void UpdateTilePrefabSprite(GameObject prefab, ShopItem shopItem)
        {
            SpriteRenderer spriteRenderer = prefab.GetComponent<SpriteRenderer>();
            TileMovement tileMovement = prefab.GetComponent<TileMovement>();

            // Both components are checked before any assignment, so a prefab missing either one is
            // left unchanged.
            if (spriteRenderer == null)
            {
                Debug.LogError("There is no SpriteRenderer component in this prefab: " + prefab.name);
                return;
            }

            if (tileMovement == null)
            {
                Debug.LogError("There is no TileMovement component in this prefab: " + prefab.name);
                return;
            }

            tileMovement.DeathEffect = shopItem.DeathEffectParticle;
            tileMovement.successColor = shopItem.MoveSuccessColor;
            spriteRenderer.sprite = shopItem.DisplaySprite;
        }
    }
}
