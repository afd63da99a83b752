namespace FitIt2D
{
    /// <summary>
    /// Counts the whole rows or columns of a side group that hold no tile, from one side. Arrays
    /// are [x, y], x to the right and y upward.
    /// </summary>
    public static class MathExtension
    {
        public static int GetFreeColumnFromRight(Tile[,] tiles)
        {
            return CountFreeLines(tiles, 0, true);
        }

        public static int GetFreeColumnFromLeft(Tile[,] tiles)
        {
            return CountFreeLines(tiles, 0, false);
        }

        public static int GetFreeRowFromTop(Tile[,] tiles)
        {
            return CountFreeLines(tiles, 1, true);
        }

        public static int GetFreeRowFromBottom(Tile[,] tiles)
        {
            return CountFreeLines(tiles, 1, false);
        }

        // Lines are columns along dimension 0 and rows along dimension 1, counted from the high
        // index end or from 0.
        private static int CountFreeLines(Tile[,] tiles, int dimension, bool fromHighEnd)
        {
            int length = tiles.GetLength(dimension);
            for (int free = 0; free < length; free++)
            {
                int line = fromHighEnd ? length - 1 - free : free;
                for (int other = 0; other < tiles.GetLength(1 - dimension); other++)
                {
                    if ((dimension == 0 ? tiles[line, other] : tiles[other, line]) != null)
                        return free;
                }
            }

            return length;
        }
    }
}
