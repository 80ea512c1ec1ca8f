namespace SepulcherCommon.Enums
{
    /// <summary>
    /// The tiles a skill strikes around its target: the target alone, or the target and its four
    /// neighbours.
    /// </summary>
    public enum ShapeType
    {
        SINGLE,
        CROSS
    }
}
