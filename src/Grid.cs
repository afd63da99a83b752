using System;
using System.Collections.Generic;

namespace FitIt2D
{
    /// <summary>
    /// One precomputed solvable board: the tile cells of each side group, in that group's own
    /// layout coordinates.
    /// </summary>
    [Serializable]
    public class Grid
    {
        public List<IntVector2> left;
        public List<IntVector2> right;
        public List<IntVector2> top;
        public List<IntVector2> bottom;

        public List<IntVector2> GetCells(LayoutPosition layoutPosition)
        {
            switch (layoutPosition)
            {
                case LayoutPosition.Left:
                    return left;
                case LayoutPosition.Right:
                    return right;
                case LayoutPosition.Top:
                    return top;
                case LayoutPosition.Bottom:
                    return bottom;
                default:
                    throw new ArgumentException("Unexpected layoutPosition: " + layoutPosition);
            }
        }
    }
}
