/*
 * Tints that highlight commands and the highlight module give to map tiles.
 */
namespace SepulcherCommon.Enums
{
    public enum Colour
    {
        YELLOW,
        BLUE,
        RED,
        GREEN,
        PURPLE,
        ORANGE
    }
}
