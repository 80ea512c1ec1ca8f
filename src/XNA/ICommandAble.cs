/*
 * Contract for objects that accept commands and expose game information.
 */
using Sepulcher.ClientSide.Information;
using SepulcherCommon;

namespace Sepulcher.XNA
{
    interface ICommandAble
    {
        void addCommand(SepulcherCommand sCommand);
        GameInformation getGameInformation();
    }
}
