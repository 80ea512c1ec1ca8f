// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.Enums;

namespace Cervebar.CtuFit.XnaGuiElements.Element.Base
{
    /// <summary>
    /// A clickable element: a left click on it runs ButtonAction_DOWN_LEFT. It shows HoverTexture
    /// under the mouse and PressedTexture while the left button is held on it.
    /// </summary>
    public abstract class AbstractButton : AbstractElement
    {
        public delegate void ButtonAction();

        private static readonly Dictionary<Texture2D, Color[]> pixels = new Dictionary<Texture2D, Color[]>();

        public ButtonAction ButtonAction_DOWN_LEFT;
        public ButtonAction ButtonAction_PRESS_KEY;
        public Texture2D NotAffectedTexture { get; set; }
        public Texture2D PressedTexture { get; set; }
        public Texture2D HoverTexture { get; set; }
        public HitStrategy HitStrategyProp { get; set; } = HitStrategy.HIT_RECTANGLE;
        public bool Hover { get; set; }
        public bool Pressed { get; set; }

        protected AbstractButton(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void setAllTextures(Texture2D texture)
        {
            NotAffectedTexture = PressedTexture = HoverTexture = texture;
        }

        public override void UpdateElement(GameTime gameTime)
        {
            Input.Refresh(gameTime);
            Hover = Enabled && IsHit(Input.Mouse.X, Input.Mouse.Y);
            Pressed = Hover && Input.Mouse.LeftButton == ButtonState.Pressed;
            if (Hover && Input.LeftClick && ButtonAction_DOWN_LEFT != null)
            {
                ButtonAction_DOWN_LEFT();
            }
        }

        /// <summary>
        /// Whether the point is on the button; with HIT_TEXTURE_ONLY, only where NotAffectedTexture
        /// is not transparent.
        /// </summary>
        public bool IsHit(int x, int y)
        {
            if (!Contains(x, y))
            {
                return false;
            }
            Texture2D texture = NotAffectedTexture;
            if (HitStrategyProp != HitStrategy.HIT_TEXTURE_ONLY || texture == null)
            {
                return true;
            }
            if (!pixels.TryGetValue(texture, out Color[] data))
            {
                data = new Color[texture.Width * texture.Height];
                texture.GetData(data);
                pixels[texture] = data;
            }
            int tx = (x - PositionX) * texture.Width / Width;
            int ty = (y - PositionY) * texture.Height / Height;
            return data[ty * texture.Width + tx].A > 0;
        }

        public override void Disable()
        {
            base.Disable();
            Hover = Pressed = false;
        }

        protected Texture2D CurrentTexture
        {
            get { return Pressed ? PressedTexture : Hover ? HoverTexture : NotAffectedTexture; }
        }

        public override void DrawElement(SpriteBatch spriteBatch)
        {
            if (CurrentTexture != null)
            {
                spriteBatch.Draw(CurrentTexture, new Rectangle(PositionX, PositionY, Width, Height), Color.White);
            }
        }
    }
}
