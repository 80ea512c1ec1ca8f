// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;

namespace Cervebar.CtuFit.XnaGuiElements.Element
{
    /// <summary>
    /// A button drawn with its textures, with its text, if any, centred on it.
    /// </summary>
    public class Button : AbstractButton
    {
        private readonly SpriteFont font;
        private readonly string text;

        public Button(int width, int height)
            : base(width, height)
        {
        }

        public Button(int width, int height, SpriteFont font, string text)
            : base(width, height)
        {
            this.font = font;
            this.text = text;
        }

        public override void DrawElement(SpriteBatch spriteBatch)
        {
            base.DrawElement(spriteBatch);
            if (font != null)
            {
                Vector2 size = font.MeasureString(text);
                Vector2 at = new Vector2(PositionX + (Width - size.X) / 2, PositionY + (Height - size.Y) / 2);
                spriteBatch.DrawString(font, text, at, Color.White);
            }
        }
    }
}
