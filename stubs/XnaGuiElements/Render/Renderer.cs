// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;

namespace Cervebar.CtuFit.XnaGuiElements.Render
{
    /// <summary>
    /// The elements of one screen, updated and drawn in the order they were added.
    /// </summary>
    public abstract class Renderer
    {
        protected readonly List<AbstractElement> elements = new List<AbstractElement>();

        public void AddElement(AbstractElement element)
        {
            elements.Add(element);
        }

        public void Update(GameTime gameTime)
        {
            foreach (AbstractElement e in elements.ToArray())
            {
                e.UpdateElement(gameTime);
            }
        }

        public abstract void Draw(GameTime gameTime);

        public void DisableElements()
        {
            elements.ForEach(e => e.Disable());
        }

        public void EnableElements()
        {
            elements.ForEach(e => e.Enable());
        }
    }
}
