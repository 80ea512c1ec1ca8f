// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using System.Collections.Generic;

namespace Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts
{
    /// <summary>
    /// Leaves each element where it was put: its position when it joins is taken relative to the
    /// panel, and it moves along with the panel.
    /// </summary>
    public class FreeDesignLayout : Layout
    {
        public override Microsoft.Xna.Framework.Point Measure(IList<AbstractElement> elements)
        {
            return Microsoft.Xna.Framework.Point.Zero;
        }

        public override void Arrange(Panel panel, IList<AbstractElement> elements)
        {
        }

        public override void Join(Panel panel, AbstractElement element)
        {
            element.Move(panel.PositionX + element.PositionX, panel.PositionY + element.PositionY);
        }
    }
}
