/*
 * Request carrying only the map Point the client asks to move to, with SystemCommand false.
 */
using System;
using SepulcherCommons.Structures;

namespace SepulcherCommon.Requests
{
    [Serializable]
    public class MoveRequest : SepulcherCommand
    {
        public Point Point { get; set; }

        public MoveRequest(Point point)
            : base(SepulcherCommandType.MOVEREQUEST, false)
        {
            Point = point;
        }
    }
}
