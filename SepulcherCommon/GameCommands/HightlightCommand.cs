/*
 * Game command pairing one map Point with the Colour to tint that tile; Point is a serializable
 * class, so it travels inside the command.
 */
using System;
using SepulcherCommon.Enums;
using SepulcherCommons.Structures;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class HightlightCommand : SepulcherCommand
    {
        public Point Point { get; set; }
        public Colour Colour { get; set; }

        public HightlightCommand(Point point, Colour colour)
            : base(SepulcherCommandType.HIGHLIGHT, false)
        {
            Point = point;
            Colour = colour;
        }
    }
}
