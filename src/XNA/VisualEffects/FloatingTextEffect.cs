/*
 * Short-lived text that floats up from a hero on screen. Each update advances a counter until a
 * random lifetime runs out and then sets the finish flag. Each draw projects the hero's text
 * position to screen space and shifts the text by that counter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sepulcher.XNA.VisualEffects
{
    class FloatingTextEffect : TextEffect
    {
        public String text;
        public Color color;

        int up;
        int upMax;
        float constX, constY, constZ;

        public FloatingTextEffect(String text, Color color, SpriteFont font, float height, GraphicsDevice graphics, XnaHeroe owner)
            :base(font, height, graphics, owner)
        {
            this.text = text;
            this.color = color;
            this.spriteBatch = new SpriteBatch(graphics);
            Random r = new Random();
            
            // Random.Next excludes its upper bound, so the lifetime is 40 to 51 updates. The three
            // offsets lie in [-0.5, 0.5), so two effects on the same hero usually don't land on
            // exactly the same spot.
            this.upMax = r.Next(40, 52);
            this.constX = (float)r.NextDouble() - 0.5f;
            this.constY = (float)r.NextDouble() - 0.5f;
            this.constZ = (float)r.NextDouble() - 0.5f;
        }

        public override void update()
        {
            up++;
            if (up > upMax)
                finish = true;
        }

        public override void draw(Matrix viewMatrix, Matrix projectionMatrix)
        {
            this.graphic.DepthStencilState = DepthStencilState.None;

            spriteBatch.Begin();
            // X centers the text and drifts it 0.25 px right per update, and Y lifts it 1.2 px per
            // update: at up = 40 the text sits 48 px higher and 10 px right of where it started.
            Vector2 offset = new Vector2(font.MeasureString(text).X / 2 - up * 0.25f, up * 1.2f);

            Vector3 position = owner.getTextPosition();
            position.X += constX;
            position.Y += constY;
            position.Z += constZ;

            spriteBatch.DrawString(font, text, TransformPosition(position, viewMatrix, projectionMatrix) - offset, color);

            spriteBatch.End();
            this.graphic.DepthStencilState = DepthStencilState.Default;
        }        
    }
}
