/*
 * Game command setting a model, given by ID, on a map Point; it has the same fields as MoveCommand
 * but its own type, PUTMODELONPOSITION.
 */
using System;
using SepulcherCommons.Structures;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class PutModelOnPositionCommand : SepulcherCommand
    {
        public int ModelID { get; set; }
        public Point Point { get; set; }

        public PutModelOnPositionCommand(int modelID, Point point)
            : base(SepulcherCommandType.PUTMODELONPOSITION, false)
        {
            ModelID = modelID;
            Point = point;
        }
    }
}
