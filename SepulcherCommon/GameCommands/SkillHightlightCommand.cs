using System;
using SepulcherCommon.Enums;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class SkillHightlightCommand : SepulcherCommand
    {
        public ShapeType ShapeType { get; set; }
        public Colour Colour { get; set; }
        /// <summary>
        /// How many HightlightCommands follow this one on the stream: the skill's reachable tiles.
        /// </summary>
        public int Count { get; set; }

        public SkillHightlightCommand(ShapeType shapeType, Colour colour, int count)
            : base(SepulcherCommandType.SKILLHIGHLIGHT, false)
        {
            ShapeType = shapeType;
            Colour = colour;
            Count = count;
        }
    }
}
