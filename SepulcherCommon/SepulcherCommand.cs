using System;

namespace SepulcherCommon
{
    /// <summary>
    /// Base of every message between the client and the game server. Type tells the receiver
    /// which concrete command to cast to; GameLogic applies at most one system command per frame.
    /// </summary>
    [Serializable]
    public class SepulcherCommand
    {
        public SepulcherCommandType Type { get; set; }
        public bool SystemCommand { get; set; }

        public SepulcherCommand(SepulcherCommandType type, bool systemCommand)
        {
            Type = type;
            SystemCommand = systemCommand;
        }
    }
}
