/*
 * Kinds of visual effect an EffectCommand asks the client to show on a target.
 */
namespace SepulcherCommon.Enums
{
    public enum EffectType
    {
        IMPACT,
        BITE,
        BLOOD,
        HEAL,
        SMITE,
        SLASH,
        FIRE,
        LIGHTING_BOLT,
        SLOW,
        BUFF,
        EVENTWARNING,
        VICTORY,
        PAIN
    }
}
