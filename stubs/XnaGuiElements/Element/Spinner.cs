// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Cervebar.CtuFit.XnaGuiElements.Utils;

namespace Cervebar.CtuFit.XnaGuiElements.Element
{
    /// <summary>
    /// A number in a box with two arrows beside it, up on top and down below: each click steps the
    /// number by one within MinValue and MaxValue, and an arrow that can go no further shows its
    /// disabled texture.
    /// </summary>
    public class Spinner : AbstractElement
    {
        private class Arrow : AbstractButton
        {
            public readonly TextureCrate Textures;
            public bool Blocked;

            public Arrow(int width, int height, TextureCrate textures)
                : base(width, height)
            {
                Textures = textures;
                NotAffectedTexture = textures.NotAffectedTexture;
                PressedTexture = textures.PressedTexture;
                HoverTexture = textures.HoverTexture;
            }

            public override void DrawElement(SpriteBatch spriteBatch)
            {
                if (Blocked && Textures.DisabledTexture != null)
                    spriteBatch.Draw(Textures.DisabledTexture, new Rectangle(PositionX, PositionY, Width, Height), Color.White);
                else
                    base.DrawElement(spriteBatch);
            }
        }

        private readonly SpriteFont font;
        private readonly Texture2D background;
        private readonly int boxWidth;
        private readonly Arrow down, up;
        private int value;

        public int MinValue { get; set; } = int.MinValue;
        public int MaxValue { get; set; } = int.MaxValue;
        public Color TextColor { get; set; } = Color.White;

        public Spinner(int width, int height, int arrowSize, SpriteFont font, Texture2D background,
            TextureCrate upArrow, TextureCrate downArrow, int value)
        {
            boxWidth = width;
            Width = width + arrowSize;
            Height = height;
            this.font = font;
            this.background = background;
            this.value = value;
            up = new Arrow(arrowSize, height / 2, upArrow);
            down = new Arrow(arrowSize, height - height / 2, downArrow);
            up.ButtonAction_DOWN_LEFT = () => Step(1);
            down.ButtonAction_DOWN_LEFT = () => Step(-1);
            Move(0, 0);
        }

        public int getValue()
        {
            return value;
        }

        private void Step(int by)
        {
            value = MathHelper.Clamp(value + by, MinValue, MaxValue);
        }

        public override void Move(int x, int y)
        {
            base.Move(x, y);
            up.Move(x + boxWidth, y);
            down.Move(x + boxWidth, y + up.Height);
        }

        public override void UpdateElement(GameTime gameTime)
        {
            if (Enabled)
            {
                up.UpdateElement(gameTime);
                down.UpdateElement(gameTime);
            }
        }

        public override void DrawElement(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(background, new Rectangle(PositionX, PositionY, boxWidth, Height), Color.White);
            string text = value.ToString();
            Vector2 size = font.MeasureString(text);
            spriteBatch.DrawString(font, text, new Vector2(PositionX + (boxWidth - size.X) / 2, PositionY + (Height - size.Y) / 2), TextColor);
            up.Blocked = value >= MaxValue;
            down.Blocked = value <= MinValue;
            up.DrawElement(spriteBatch);
            down.DrawElement(spriteBatch);
        }
    }
}
