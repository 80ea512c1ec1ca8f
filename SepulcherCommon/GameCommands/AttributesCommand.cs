/*
 * Game command carrying four attribute values: heal, armor, steps and actions. It is built with
 * type ATTRIBUTES and SystemCommand false, so it is not a system command.
 */
using System;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class AttributesCommand : SepulcherCommand
    {
        public int Heal { get; set; }
        public int Armor { get; set; }
        public int Steps { get; set; }
        public int Actions { get; set; }

        public AttributesCommand(int heal, int armor, int steps, int actions)
            : base(SepulcherCommandType.ATTRIBUTES, false)
        {
            Heal = heal;
            Armor = armor;
            Steps = steps;
            Actions = actions;
        }
    }
}
