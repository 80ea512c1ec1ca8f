/*
 * Game command telling which model, by ID, goes to which map Point; built with type MOVE and
 * SystemCommand false.
 */
using System;
using SepulcherCommons.Structures;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class MoveCommand : SepulcherCommand
    {
        public int ModelID { get; set; }
        public Point Point { get; set; }

        public MoveCommand(int modelID, Point point)
            : base(SepulcherCommandType.MOVE, false)
        {
            ModelID = modelID;
            Point = point;
        }
    }
}
