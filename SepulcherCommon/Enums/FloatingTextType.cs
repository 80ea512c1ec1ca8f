/*
 * Kinds of floating text a FloatingTextCommand shows for a model.
 */
namespace SepulcherCommon.Enums
{
    public enum FloatingTextType
    {
        DAMAGE,
        EVADE,
        FAIL,
        HEAL
    }
}
