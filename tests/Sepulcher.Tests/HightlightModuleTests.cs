/*
 * Checks the static highlight module. Each test starts from a reach of two purple tiles, (5,5) and
 * (5,6), with red as the target colour. It then sets a shape and reads the tint map for one target
 * point.
 */
using System.Collections.Generic;
using SepulcherCommon.Enums;
using SepulcherCommon.Modules;
using SepulcherCommons.Structures;
using Xunit;

namespace Sepulcher.Tests
{
    public class HightlightModuleTests
    {
        public HightlightModuleTests()
        {
            // xUnit builds a new instance for each test, so clearing first keeps the static
            // module's tiles from one test out of the next.
            HightlightModule.ClearHightlight();
            HightlightModule.JoinTile(new Point(5, 5), Colour.PURPLE);
            HightlightModule.JoinTile(new Point(5, 6), Colour.PURPLE);
            HightlightModule.TargetColor = Colour.RED;
        }

        [Fact]
        public void OutsideTheReachOnlyTheReachableTilesShow()
        {
            HightlightModule.ShapeType = ShapeType.CROSS;
            // (9,9) lies outside the reach, so only the two purple reach tiles are expected back.
            Dictionary<Point, Colour> tint = HightlightModule.GetHightlight(new Point(9, 9));

            Assert.Equal(2, tint.Count);
            Assert.Equal(Colour.PURPLE, tint[new Point(5, 5)]);
        }

        [Fact]
        public void SingleShapeTintsTheTargetOnly()
        {
            HightlightModule.ShapeType = ShapeType.SINGLE;
            Dictionary<Point, Colour> tint = HightlightModule.GetHightlight(new Point(5, 6));

            // The count stays 2 because the target (5,6) is itself a reach tile: its entry turns
            // red instead of a third entry being added.
            Assert.Equal(2, tint.Count);
            Assert.Equal(Colour.RED, tint[new Point(5, 6)]);
            Assert.Equal(Colour.PURPLE, tint[new Point(5, 5)]);
        }

        [Fact]
        public void ClearHightlightForgetsTheReach()
        {
            HightlightModule.ClearHightlight();

            // After clearing, even the former reach tile (5,5) yields an empty map.
            Assert.Empty(HightlightModule.GetHightlight(new Point(5, 5)));
        }
    }
}
