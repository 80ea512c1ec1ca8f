/*
 * Game contract for requesting skills, listing out models, reaching the effect pool and reading
 * camera X and Z.
 */
using System.Collections.Generic;
using SepulcherCommon.Enums;
using Sepulcher.XNA.VisualEffects;

namespace Sepulcher.XNA
{
    public interface IXnaGame
    {
        void wantUseSkill(SkillNumber skillnumber);
        List<int> getOutModel();

        EffectPool getEffectPool();
        float getCameraPositionX();
        float getCameraPositionZ();
    }
}
