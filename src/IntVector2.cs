using System;

namespace FitIt2D
{
    /// <summary>
    /// A cell of a GridSize by GridSize layout: x to the right, y upward.
    /// </summary>
    [Serializable]
    public struct IntVector2
    {
        public int x;
        public int y;

        public IntVector2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return $"({x}, {y})";
        }
    }
}
