using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// A tile of the board: the layout it stands in and its cell in that layout.
    /// </summary>
    public class Tile : MonoBehaviour
    {
        public LayoutPosition LayoutPosition { get; set; }
        public IntVector2 Coordinate { get; set; }
    }
}
