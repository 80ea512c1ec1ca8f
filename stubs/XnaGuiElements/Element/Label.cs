// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;

namespace Cervebar.CtuFit.XnaGuiElements.Element
{
    /// <summary>
    /// A line of text (or several, split at \n), as big as the font draws it.
    /// </summary>
    public class Label : AbstractElement
    {
        private readonly string text;
        private readonly SpriteFont font;

        public Color TextColor { get; set; }

        public Label(string text, SpriteFont font)
            : this(text, font, Color.White)
        {
        }

        public Label(string text, SpriteFont font, Color color)
        {
            this.text = text;
            this.font = font;
            TextColor = color;
            Vector2 size = font.MeasureString(text);
            Width = (int)size.X;
            Height = (int)size.Y;
        }

        public override void DrawElement(SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(font, text, new Vector2(PositionX, PositionY), TextColor);
        }
    }
}
