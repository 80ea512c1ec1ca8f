/*
 * System command pairing a player's name with that player's ID; PlayerCommand carries the ID
 * alone.
 */
using System;

namespace SepulcherCommon.SystemCommands
{
    [Serializable]
    public class PlayerInformationCommand : SepulcherCommand
    {
        public string Name { get; set; }
        public int PlayerID { get; set; }

        public PlayerInformationCommand(string name, int playerID)
            : base(SepulcherCommandType.PLAYERINFORMATION, true)
        {
            Name = name;
            PlayerID = playerID;
        }
    }
}
