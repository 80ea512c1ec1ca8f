using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sepulcher.XNA.billboard
{
    /// <summary>
    /// A textured quad, scaleX wide and scaleY high, centred on its origin, drawn from its own
    /// vertex buffer with its own BasicEffect. It is seen from -Z, the side that
    /// Matrix.CreateBillboard turns to the camera, so its left edge lies at +X.
    /// </summary>
    public class Billboard
    {
        protected GraphicsDevice graphics;
        protected BasicEffect basicEffect;
        protected Texture2D texture;
        private VertexBuffer vertexBuffer;

        public Billboard(GraphicsDevice graphics, float scaleX, float scaleY)
        {
            this.graphics = graphics;
            basicEffect = new BasicEffect(graphics);

            float x = scaleX / 2, y = scaleY / 2;
            VertexPositionTexture topLeft = new VertexPositionTexture(new Vector3(x, y, 0), new Vector2(0, 0));
            VertexPositionTexture topRight = new VertexPositionTexture(new Vector3(-x, y, 0), new Vector2(1, 0));
            VertexPositionTexture bottomLeft = new VertexPositionTexture(new Vector3(x, -y, 0), new Vector2(0, 1));
            VertexPositionTexture bottomRight = new VertexPositionTexture(new Vector3(-x, -y, 0), new Vector2(1, 1));

            // Two clockwise triangles, seen from the camera that the quad is turned to.
            vertexBuffer = new VertexBuffer(graphics, typeof(VertexPositionTexture), 6, BufferUsage.WriteOnly);
            vertexBuffer.SetData(new[] { topLeft, topRight, bottomLeft, topRight, bottomRight, bottomLeft });
        }

        /// <summary>
        /// Binds the quad's buffer for the next DrawPrimitives.
        /// </summary>
        protected void CreateVertexBuffer()
        {
            graphics.SetVertexBuffer(vertexBuffer);
        }
    }
}
