/*
 * Game command carrying only the ID of the creature it concerns, with SystemCommand false.
 */
using System;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class KillCreatureCommand : SepulcherCommand
    {
        public int ID { get; set; }

        public KillCreatureCommand(int id)
            : base(SepulcherCommandType.KILLCREATURE, false)
        {
            ID = id;
        }
    }
}
