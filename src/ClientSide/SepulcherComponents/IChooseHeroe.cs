/*
 * Contract for receiving the hero model type the player picked.
 */
using Microsoft.Xna.Framework.Content;
using SepulcherCommon.Enums;

namespace Sepulcher.ClientSide.SepulcherComponents
{
    interface IChooseHeroe
    {
        void setChoosenHeroe(ModelType ModelType);
    }
}
