using System;

namespace SepulcherCommons.Structures
{
    /// <summary>
    /// A tile position on the map; equal points hash alike, so a deserialized point finds its
    /// tile in a dictionary.
    /// </summary>
    [Serializable]
    public class Point
    {
        public int X { get; set; }
        public int Y { get; set; }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public override bool Equals(object obj)
        {
            Point other = obj as Point;
            return other != null && other.X == X && other.Y == Y;
        }

        public override int GetHashCode()
        {
            return X * 397 ^ Y;
        }

        public override string ToString()
        {
            return "[" + X + ", " + Y + "]";
        }
    }
}
