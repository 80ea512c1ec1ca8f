/*
 * System command carrying one player ID, built with type PLAYER and SystemCommand true.
 */
using System;

namespace SepulcherCommon.SystemCommands
{
    [Serializable]
    public class PlayerCommand : SepulcherCommand
    {
        public int PlayerID { get; set; }

        public PlayerCommand(int playerID)
            : base(SepulcherCommandType.PLAYER, true)
        {
            PlayerID = playerID;
        }
    }
}
