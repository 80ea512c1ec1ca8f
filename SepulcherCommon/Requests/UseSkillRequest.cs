using System;
using SepulcherCommon.Enums;
using SepulcherCommons.Structures;

namespace SepulcherCommon.Requests
{
    [Serializable]
    public class UseSkillRequest : SepulcherCommand
    {
        public SkillNumber SkillNumber { get; set; }
        /// <summary>
        /// Null when the skill is only chosen and its reachable tiles are asked for.
        /// </summary>
        public Point Point { get; set; }

        public UseSkillRequest(SkillNumber skillNumber, Point point)
            : base(SepulcherCommandType.USESKILLREQUEST, false)
        {
            SkillNumber = skillNumber;
            Point = point;
        }
    }
}
