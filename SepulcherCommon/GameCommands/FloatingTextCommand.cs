/*
 * Game command naming a model by ID, the kind of floating text to show for it and a Number, built
 * as a game command with SystemCommand false.
 */
using System;
using SepulcherCommon.Enums;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class FloatingTextCommand : SepulcherCommand
    {
        public int ModelID { get; set; }
        public FloatingTextType TextType { get; set; }
        public int Number { get; set; }

        public FloatingTextCommand(int modelID, FloatingTextType textType, int number)
            : base(SepulcherCommandType.FLOATINGTEXT, false)
        {
            ModelID = modelID;
            TextType = textType;
            Number = number;
        }
    }
}
