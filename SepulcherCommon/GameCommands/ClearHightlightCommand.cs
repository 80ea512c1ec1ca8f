/*
 * Game command with no data; its type, CLEARHIGHLIGHT, is all it carries.
 */
using System;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class ClearHightlightCommand : SepulcherCommand
    {
        public ClearHightlightCommand()
            : base(SepulcherCommandType.CLEARHIGHLIGHT, false)
        {
        }
    }
}
