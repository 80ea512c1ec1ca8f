/*
 * Contract for components that load their own assets from content.
 */
using Microsoft.Xna.Framework.Content;

namespace Sepulcher.ClientSide.SepulcherComponents
{
    interface IHasContent
    {
        void LoadComponentContent(ContentManager content);
    }
}
