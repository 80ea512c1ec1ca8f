using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sepulcher.XNA.VisualEffects
{
    /// <summary>
    /// Abstract representation of a text effect to draw on screen.
    /// </summary>
    abstract class TextEffect : VisualEffect
    {
        public SpriteFont font;        
        public float height;
        public GraphicsDevice graphic;
        public XnaHeroe owner;
        /// <summary>
        /// Stays false unless a subclass or caller sets it; Finished only reports it.
        /// </summary>
        public bool finish;        
        protected SpriteBatch spriteBatch;       

        /// <summary>
        /// Draw the text effect.
        /// </summary>
        /// <param name="viewMatrix">Current view used.</param>
        /// <param name="projectionMatrix">Current projection used.</param>
        public abstract void draw(Matrix viewMatrix, Matrix projectionMatrix);

        /// <summary>
        /// Update text effect values
        /// </summary>
        public abstract void update();

        public TextEffect(SpriteFont font, float height, GraphicsDevice graphics, XnaHeroe owner)
        {
            this.font = font;
            this.height = height;
            this.graphic = graphics;
            this.owner = owner;
            // Each effect owns its own sprite batch, created on the given device.
            this.spriteBatch = new SpriteBatch(graphics);
        }
        
        /// <summary>
        /// Calculates the screen coordinates from the world coordenates.
        /// </summary>
        /// <param name="position">3d world position.</param>
        /// <param name="viewMatrix">Current view used.</param>
        /// <param name="projectionMatrix">Current projection used.</param>
        /// <returns>Screen position.</returns>
        public Vector2 TransformPosition(Vector3 position, Matrix viewMatrix, Matrix projectionMatrix)
        {
            // Clip-space position; W holds the depth used for the perspective divide below.
            Vector4 pos = Vector4.Transform(position, viewMatrix * projectionMatrix);
            // A zero W would make the divide produce infinities or NaN, so the undivided values
            // are kept instead.
            if (pos.W != 0)
            {
                pos.X = pos.X / pos.W;
                pos.Y = pos.Y / pos.W;
                pos.Z = pos.Z / pos.W;
            }

            // Maps normalized coordinates in -1..1 to pixels. Y is negated because clip space
            // points up while screen space points down. With an 800 wide buffer, X = 0 gives 400
            // and X = 1 gives 800.
            Vector2 TransformedPosition = new Vector2(pos.X * graphic.PresentationParameters.BackBufferWidth / 2 + graphic.PresentationParameters.BackBufferWidth / 2, -pos.Y * graphic.PresentationParameters.BackBufferHeight / 2 + graphic.PresentationParameters.BackBufferHeight / 2);

            return TransformedPosition;
        }

        /// <summary>
        /// Return if is finished.
        /// </summary>
        /// <returns>Effect finish?</returns>
        public bool Finished()
        {
            return finish;
        }

        /// <summary>
        /// Text effects never block.
        /// </summary>
        /// <returns>Always false.</returns>
        public bool block()
        {
            return false;
        }

        /// <summary>
        /// Sets the owner of the effect.
        /// </summary>
        /// <param name="heroe">Owner character.</param>
        public void setOwner(XnaHeroe heroe)
        {
            // Lets the effect be handed to another character; later draws follow the new owner.
            this.owner = heroe;
        }
    }
}
