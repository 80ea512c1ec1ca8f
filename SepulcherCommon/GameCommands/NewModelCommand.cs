/*
 * Game command announcing a model: its ID, name, ModelType, starting Point and owning player,
 * built as a game command.
 */
using System;
using SepulcherCommon.Enums;
using SepulcherCommons.Structures;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class NewModelCommand : SepulcherCommand
    {
        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The new keyword hides the base Type: read through a SepulcherCommand reference it is
        /// still NEWMODEL, but read through this class it is the ModelType.
        /// </summary>
        public new ModelType Type { get; set; }
        public Point Point { get; set; }
        /// <summary>
        /// The player whose hero this is; 0 for the server's own creatures.
        /// </summary>
        public int PlayerID { get; set; }

        public NewModelCommand(int id, string name, ModelType type, Point point, int playerID)
            : base(SepulcherCommandType.NEWMODEL, false)
        {
            ID = id;
            Name = name;
            Type = type;
            Point = point;
            PlayerID = playerID;
        }
    }
}
