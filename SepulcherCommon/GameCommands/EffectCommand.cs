/*
 * Game command naming a target by ID and the EffectType to show on it, built with type EFFECT and
 * SystemCommand false.
 */
using System;
using SepulcherCommon.Enums;

namespace SepulcherCommon.GameCommands
{
    [Serializable]
    public class EffectCommand : SepulcherCommand
    {
        public int TargetID { get; set; }
        public EffectType EffectType { get; set; }

        public EffectCommand(int targetID, EffectType effectType)
            : base(SepulcherCommandType.EFFECT, false)
        {
            TargetID = targetID;
            EffectType = effectType;
        }
    }
}
