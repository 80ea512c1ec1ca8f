/*
 * Game command announcing one map tile by its ID, its Point and its TileType, built with type
 * NEWTILE and SystemCommand false.
 */
using System;
using SepulcherCommon.Enums;
using SepulcherCommons.Structures;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class NewTileCommand : SepulcherCommand
    {
        public int ID { get; set; }
        public Point Point { get; set; }
        public TileType TileType { get; set; }

        public NewTileCommand(int id, Point point, TileType tileType)
            : base(SepulcherCommandType.NEWTILE, false)
        {
            ID = id;
            Point = point;
            TileType = tileType;
        }
    }
}
