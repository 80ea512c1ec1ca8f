/*
 * Three mouse action kinds: MOVE, TARGET and ITEM_TARGET.
 */
namespace Sepulcher.XNA.Enums
{
    enum MouseActionType{
        MOVE,
        TARGET,
        ITEM_TARGET
    }
}
