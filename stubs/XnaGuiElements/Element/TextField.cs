// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;

namespace Cervebar.CtuFit.XnaGuiElements.Element
{
    /// <summary>
    /// A one-line text box: a click on it gives it the keyboard (a click elsewhere takes it
    /// away); then letters, digits, space and . - _ , are typed up to MaxText characters, and
    /// Backspace deletes the last one.
    /// </summary>
    public class TextField : AbstractElement
    {
        private readonly SpriteFont font;
        private readonly Color color;
        private readonly Texture2D cursor;
        private int paddingX, paddingY;
        private bool hover;

        public string Text { get; set; } = "";
        public int MaxText { get; set; } = int.MaxValue;
        public bool Focused { get; private set; }
        public Texture2D NotAffectedTexture { get; set; }
        public Texture2D HoverTexture { get; set; }

        public TextField(int width, int height, SpriteFont font, Color color, GraphicsDevice device)
        {
            Width = width;
            Height = height;
            this.font = font;
            this.color = color;
            cursor = new Texture2D(device, 1, 1);
            cursor.SetData(new[] { Color.White });
        }

        public void SetTextPositionWithPadding(int x, int y)
        {
            paddingX = x;
            paddingY = y;
        }

        public override void UpdateElement(GameTime gameTime)
        {
            Input.Refresh(gameTime);
            hover = Enabled && Contains(Input.Mouse.X, Input.Mouse.Y);
            if (Input.LeftClick)
            {
                Focused = hover;
            }
            if (!Enabled || !Focused)
            {
                return;
            }
            bool shift = Input.Keyboard.IsKeyDown(Keys.LeftShift) || Input.Keyboard.IsKeyDown(Keys.RightShift);
            foreach (Keys key in Input.Keyboard.GetPressedKeys())
            {
                if (Input.PreviousKeyboard.IsKeyUp(key))
                {
                    TypeKey(key, shift);
                }
            }
        }

        /// <summary>
        /// What a newly pressed key does to the text.
        /// </summary>
        private void TypeKey(Keys key, bool shift)
        {
            if (key == Keys.Back)
            {
                if (Text.Length > 0)
                {
                    Text = Text.Substring(0, Text.Length - 1);
                }
                return;
            }
            char c = KeyChar(key, shift);
            if (c != '\0' && Text.Length < MaxText)
            {
                Text += c;
            }
        }

        private static char KeyChar(Keys key, bool shift)
        {
            if (key >= Keys.A && key <= Keys.Z)
                return (char)((shift ? 'A' : 'a') + (key - Keys.A));
            if (key >= Keys.D0 && key <= Keys.D9 && !shift)
                return (char)('0' + (key - Keys.D0));
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                return (char)('0' + (key - Keys.NumPad0));
            switch (key)
            {
                case Keys.Space: return ' ';
                case Keys.OemPeriod:
                case Keys.Decimal: return '.';
                case Keys.OemMinus: return shift ? '_' : '-';
                case Keys.OemComma: return ',';
                default: return '\0';
            }
        }

        public override void DrawElement(SpriteBatch spriteBatch)
        {
            Texture2D texture = hover || Focused ? HoverTexture ?? NotAffectedTexture : NotAffectedTexture;
            if (texture != null)
            {
                spriteBatch.Draw(texture, new Rectangle(PositionX, PositionY, Width, Height), Color.White);
            }
            Vector2 at = new Vector2(PositionX + paddingX, PositionY + paddingY);
            spriteBatch.DrawString(font, Text, at, color);
            if (Focused)
            {
                int x = (int)(at.X + font.MeasureString(Text).X) + 1;
                spriteBatch.Draw(cursor, new Rectangle(x, (int)at.Y, 2, font.LineSpacing), color);
            }
        }
    }
}
