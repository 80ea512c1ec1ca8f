/*
 * Represents one map square: a 1x1 quad lying flat on the Y=0 plane with its corner at (x, z). The
 * constructor builds two triangles from six vertices, all with normals pointing up, and uploads
 * them into a vertex buffer once. After that, CreateVertexBuffer only binds that buffer for
 * XnaMap's draw call. The bounding volumes are computed on demand from X and Z for frustum
 * culling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SepulcherCommons.Structures;
using Point = SepulcherCommons.Structures.Point;

namespace Sepulcher.XNA {
	public class XnaTile {
        
		private readonly int numberOfVertices = 6;

        public Texture2D texture;
        public Texture2D specialTexture;

        private VertexPositionNormalTexture[] tileVertices;

		private VertexDeclaration vertexDeclaration;
		private VertexBuffer vertexBuffer;

		private GraphicsDevice graphics;

        /// <summary>
        /// Set to (x, z) in the constructor; XnaMap uses it as the tile's dictionary key.
        /// </summary>
        public Point Point { get; set; }

        public int id;
        public int X, Z;

		public XnaTile(int x, int z, Texture2D texture, GraphicsDevice graphics,int id) {
                this.texture = texture;
                this.graphics = graphics;
                this.X = x;
                this.Z = z;
			    this.id = id;

				Point = new Point(x, z);
               

				tileVertices = new VertexPositionNormalTexture[numberOfVertices];
				// The corners span one unit on X and Z: x=2, z=3 gives (2,0,3), (3,0,3), (2,0,4)
				// and (3,0,4).
				Vector3 topLeft = new Vector3(x, 0, z);
				Vector3 topRight = new Vector3(1 + x, 0, z);
				Vector3 bottomLeft = new Vector3(x, 0, 1 + z);
				Vector3 bottomRight = new Vector3(1 + x, 0, 1 + z);

				// Tracing the vertices below, U rises with X (0 at x, 1 at x+1) and V falls with Z
				// (1 at z, 0 at z+1), so the names of these variables do not match where each
				// coordinate lands.
				Vector2 textureTopLeft = new Vector2(0.0f, 0.0f);
				Vector2 textureTopRight = new Vector2(0.0f, 1.0f);
				Vector2 textureBottomLeft = new Vector2(1.0f, 0.0f);
				Vector2 textureBottomRight = new Vector2(1.0f, 1.0f);

				Vector3 upNormal = new Vector3(0, 1, 0);

				// The two triangles are (topLeft, bottomRight, bottomLeft) and (topLeft, topRight,
				// bottomRight), and they share the topLeft–bottomRight diagonal.
				tileVertices[0] = new VertexPositionNormalTexture(topLeft, upNormal, textureTopRight);
				tileVertices[1] = new VertexPositionNormalTexture(bottomRight, upNormal, textureBottomLeft);
				tileVertices[2] = new VertexPositionNormalTexture(bottomLeft, upNormal, textureTopLeft);
				tileVertices[3] = new VertexPositionNormalTexture(topLeft, upNormal, textureTopRight);
				tileVertices[4] = new VertexPositionNormalTexture(topRight, upNormal, textureBottomRight);
				tileVertices[5] = new VertexPositionNormalTexture(bottomRight, upNormal, textureBottomLeft);

				// The offsets follow the element sizes: position is 12 bytes at 0, the normal
				// follows at 12 and the texture coordinate at 24, giving a 32-byte vertex that
				// matches VertexPositionNormalTexture.
				vertexDeclaration = new VertexDeclaration(new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
												new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
												new VertexElement(24, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0));
				vertexBuffer = new VertexBuffer(graphics, vertexDeclaration, numberOfVertices, BufferUsage.None);
				vertexBuffer.SetData<VertexPositionNormalTexture>(tileVertices);
		}

		/// <summary>
		/// Only binds the buffer built in the constructor and allocates nothing, so it can be
		/// called for every tile on every draw.
		/// </summary>
		public void CreateVertexBuffer() {
			graphics.SetVertexBuffer(vertexBuffer);
		}

		public BoundingSphere getBoundingSphere() {
            // Centred at (X, 0, -Z) with radius 1, which negates Z, unlike the vertices and the
            // bounding box.
            return new BoundingSphere(new Vector3(X, 0.0f, -Z), 1.0f);
		}
		public BoundingBox getBoundingBox() {

            // The box is flat (Y 0) and covers x+1 to x+2 on X: GameLogic draws the map with a
            // world matrix moved one unit on X, so the box is the drawn square in world space.
            BoundingBox box = new BoundingBox(new Vector3(X+1, 0.0f, Z), new Vector3(X + 2, 0.0f, Z +1));
            return box;
		}




	}
}
