/*
 * System command with no data; its type, PING, is all it carries.
 */
using System;

namespace SepulcherCommon.SystemCommands
{
    [Serializable]
    public class Ping : SepulcherCommand
    {
        public Ping()
            : base(SepulcherCommandType.PING, true)
        {
        }
    }
}
