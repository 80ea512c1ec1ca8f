// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using System.Collections.Generic;

namespace Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts
{
    /// <summary>
    /// Places a panel's elements inside it and tells how much room they take.
    /// </summary>
    public abstract class Layout
    {
        public abstract Microsoft.Xna.Framework.Point Measure(IList<AbstractElement> elements);

        public abstract void Arrange(Panel panel, IList<AbstractElement> elements);

        /// <summary>
        /// Called when an element joins the panel.
        /// </summary>
        public virtual void Join(Panel panel, AbstractElement element)
        {
        }
    }
}
