using System;
using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// Turns a touch on an input tile into the static OnATileClicked event.
    /// </summary>
    public class TileInputReceiver : MonoBehaviour
    {
        public static Action<Tile> OnATileClicked;

        private void OnMouseDown()
        {
            OnATileClicked?.Invoke(GetComponent<Tile>());
        }
    }
}
