using System.Collections.Generic;
using SepulcherCommon.Enums;
using SepulcherCommons.Structures;

namespace SepulcherCommon.Modules
{
    /// <summary>
    /// Holds the tiles the chosen skill can reach, as the server sent them, and works out what to
    /// tint when the mouse points at a tile: the reachable tiles, plus the skill's shape around the
    /// target in TargetColor when the target is within reach.
    /// </summary>
    public class HightlightModule
    {
        private static Dictionary<Point, Colour> reachable = new Dictionary<Point, Colour>();

        public static ShapeType ShapeType { get; set; }
        public static Colour TargetColor { get; set; }

        public static void ClearHightlight()
        {
            reachable.Clear();
        }

        public static void JoinTile(Point point, Colour colour)
        {
            reachable[point] = colour;
        }

        public static Dictionary<Point, Colour> GetHightlight(Point target)
        {
            Dictionary<Point, Colour> result = new Dictionary<Point, Colour>(reachable);
            if (!reachable.ContainsKey(target))
            {
                return result;
            }

            foreach (Point p in Shape(target))
            {
                result[p] = TargetColor;
            }
            return result;
        }

        private static IEnumerable<Point> Shape(Point target)
        {
            yield return target;
            if (ShapeType == ShapeType.CROSS)
            {
                yield return new Point(target.X + 1, target.Y);
                yield return new Point(target.X - 1, target.Y);
                yield return new Point(target.X, target.Y + 1);
                yield return new Point(target.X, target.Y - 1);
            }
        }
    }
}
