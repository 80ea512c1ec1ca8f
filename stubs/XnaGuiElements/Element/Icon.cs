// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;

namespace Cervebar.CtuFit.XnaGuiElements.Element
{
    /// <summary>
    /// A picture, at its texture's size unless a size is given.
    /// </summary>
    public class Icon : AbstractElement
    {
        private readonly Texture2D texture;

        public Icon(Texture2D texture)
            : this(0, 0, texture.Width, texture.Height, texture)
        {
        }

        public Icon(int x, int y, int width, int height, Texture2D texture)
        {
            this.texture = texture;
            PositionX = x;
            PositionY = y;
            Width = width;
            Height = height;
        }

        public override void DrawElement(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, new Rectangle(PositionX, PositionY, Width, Height), Color.White);
        }
    }
}
