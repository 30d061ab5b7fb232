namespace Assets.Classes.Foundation.Classes
{
    /// <summary>
    /// A point on an integer grid.
    /// </summary>
    public struct Point2
    {
        public readonly int X;
        public readonly int Y;

        public Point2(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
