using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Sepulcher.XNA.VisualEffects
{
    /// <summary>
    /// Represents a name effect of the character
    /// </summary>
    class NameEffect : TextEffect
    {
        public string name;

        public NameEffect(string name, SpriteFont font, float height, GraphicsDevice graphics, XnaHeroe owner) : base(font, height, graphics, owner)
        {
            this.name = name;
            // Replaces the sprite batch the base constructor already created, so each name effect
            // builds two.
            spriteBatch = new SpriteBatch(graphics);
        }

        /// <summary>
        /// Draw the text effect
        /// </summary>
        /// <param name="viewMatrix">Current view used.</param>
        /// <param name="projectionMatrix">Current projection used.</param>
        public override void draw(Matrix viewMatrix, Matrix projectionMatrix)
        {
            // Depth testing is turned off so the label is never hidden by scene geometry, then
            // restored after drawing.
            graphic.DepthStencilState = DepthStencilState.None;
            spriteBatch.Begin();            
            // Half the text width, so the label is centred horizontally over the anchor point.
            Vector2 origin = new Vector2(font.MeasureString(name).X / 2, 0);
            Vector3 textPos = owner.getTextPosition();
            // Raises the anchor half a world unit above the owner's text position.
            textPos.Y += 0.5f;
            spriteBatch.DrawString(font, name, TransformPosition(textPos, viewMatrix, projectionMatrix) - origin, Color.White);
            spriteBatch.End();
            graphic.DepthStencilState = DepthStencilState.Default;
        }

        /// <summary>
        /// The name effect has no values to update.
        /// </summary>
        public override void update()
        {
        }
    }
}
