namespace SepulcherCommon.Enums
{
    /// <summary>
    /// The five skill slots; FIRST to FIFTH are other names of the same slots.
    /// </summary>
    public enum SkillNumber
    {
        ONE,
        TWO,
        THREE,
        FOUR,
        FIVE,
        FIRST = ONE,
        SECOND = TWO,
        THIRD = THREE,
        FOURTH = FOUR,
        FIFTH = FIVE
    }
}
