// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;

namespace Cervebar.CtuFit.XnaGuiElements.Render
{
    /// <summary>
    /// Draws the elements with a sprite batch of its own.
    /// </summary>
    public class SimpleRender : Renderer
    {
        private readonly SpriteBatch spriteBatch;

        public SimpleRender(GraphicsDevice graphicsDevice)
        {
            spriteBatch = new SpriteBatch(graphicsDevice);
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();
            foreach (AbstractElement e in elements)
            {
                e.DrawElement(spriteBatch);
            }
            spriteBatch.End();
        }
    }
}
