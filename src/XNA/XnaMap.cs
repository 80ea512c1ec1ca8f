/*
 * Keeps the map's tiles keyed by grid point, together with an optional highlight colour for each
 * point, and draws them with one shared BasicEffect. The constructor configures the effect's
 * lighting once. On each draw, tiles outside the camera frustum are skipped, visible tiles are
 * recorded in tileOnScreen, and highlighted tiles are lit with a tinted downward light while all
 * other tiles are drawn unlit. setXnaTiles replaces the whole map, joinXnaTiles adds a tile only
 * if its point is new, and JoinHighlight and clearHighlight manage the tints that draw reads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SepulcherCommon;
using SepulcherCommon.Enums;
using SepulcherCommons.Structures;
using System;
using System.Collections.Generic;
using System.Linq;
using Point = SepulcherCommons.Structures.Point;

namespace Sepulcher.XNA {
	class XnaMap {

		public BasicEffect basicEffect;
		private GraphicsDevice graphicsDevice;

		public Dictionary<Point,  XnaTile> xnaTileDictionary = new Dictionary<Point, XnaTile>();
		public Dictionary<Point, Colour> highlightDictionary = new Dictionary<Point, Colour>();

		/// <summary>
		/// RGB components in the 0 to 1 range, used as the diffuse colour of the downward light for
		/// highlighted tiles.
		/// </summary>
		private Vector3 yellow = new Vector3(1f, 0.75f, 0.33f);
		private Vector3 orange = new Vector3(1f, 0.5f, 0f);
		private Vector3 purple = new Vector3(0.5f, 0f, 0.5f);
		private Vector3 red = new Vector3(1f, 0.25f, 0.25f);
		private Vector3 blue = new Vector3(0.1176f, 0.565f, 1f);
		private Vector3 green = new Vector3(0.25f, 1f, 0.25f);

        public List<XnaTile> tileOnScreen = new List<XnaTile>();


		public XnaMap(GraphicsDevice graphicsDevice) {
			this.graphicsDevice = graphicsDevice;

			basicEffect = new BasicEffect(graphicsDevice);
			basicEffect.AmbientLightColor = new Vector3(0.1f, 0.1f, 0.1f);
			basicEffect.DiffuseColor = new Vector3(1, 1, 1);
			basicEffect.SpecularColor = new Vector3(0.25f, 0.25f, 0.25f);
			basicEffect.SpecularPower = 5.0f;
			basicEffect.Alpha = 1.0f;
			basicEffect.DirectionalLight0.Enabled = false;
			if (basicEffect.DirectionalLight0.Enabled) {
				basicEffect.DirectionalLight0.DiffuseColor = new Vector3(1, 0, 0); // a red light
				basicEffect.DirectionalLight0.Direction = Vector3.Normalize(new Vector3(-1, 0, 0));
				basicEffect.DirectionalLight0.SpecularColor = Vector3.One;
			}
			// Only this light is switched on; it points straight down (0, -1, 0), opposite the
			// tiles' upward normals, so a lit tile takes on the light's full diffuse tint.
			basicEffect.DirectionalLight1.Enabled = true;
			if (basicEffect.DirectionalLight1.Enabled) {
				basicEffect.DirectionalLight1.DiffuseColor = yellow;
				basicEffect.DirectionalLight1.Direction = Vector3.Normalize(new Vector3(0, -1, 0));
				basicEffect.DirectionalLight1.SpecularColor = Vector3.One;
			}
			basicEffect.DirectionalLight2.Enabled = false;
			if (basicEffect.DirectionalLight2.Enabled) {
				basicEffect.DirectionalLight2.DiffuseColor = new Vector3(0, 0, 0.5f); // a blue light
				basicEffect.DirectionalLight2.Direction = Vector3.Normalize(new Vector3(0, 0, -1));
				basicEffect.DirectionalLight2.SpecularColor = Vector3.One;
			}

		}

		public void draw(Matrix cameraMatrix, Matrix viewMatrix, Matrix projectionMatrix, BoundingFrustum boundingFrustum) {
        
			// Cleared each frame so tileOnScreen holds only the tiles that passed the frustum test
			// in the latest draw.
			tileOnScreen.Clear();

			basicEffect.World = cameraMatrix;
			basicEffect.View = viewMatrix;
			basicEffect.Projection = projectionMatrix;
			basicEffect.TextureEnabled = true;

			// The tile loop runs once for each pass of the current technique, and each visible
			// tile is added to tileOnScreen once per pass.
			foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes) {
				foreach (XnaTile xnaTile in xnaTileDictionary.Values) {
					if (boundingFrustum.Intersects(xnaTile.getBoundingBox())) {
                        tileOnScreen.Add(xnaTile);
						// The light's colour is overwritten for every highlighted tile, so the
						// yellow set in the constructor lasts only until the first highlighted
						// tile is drawn.
						if (highlightDictionary.ContainsKey(xnaTile.Point)) {
							basicEffect.LightingEnabled = true;
							basicEffect.DirectionalLight1.DiffuseColor = getColourVector(highlightDictionary[xnaTile.Point]);
						}
						else {
							// Unhighlighted tiles are drawn with lighting off, so their texture
							// shows at its plain brightness.
							basicEffect.LightingEnabled = false;
						}
                        // A special texture, when set, replaces the tile's normal texture without
                        // changing it.
                        if (xnaTile.specialTexture == null)
						    basicEffect.Texture = xnaTile.texture;
                        else
                        basicEffect.Texture = xnaTile.specialTexture;

						// Apply must follow the per-tile texture and lighting changes, or the tile
						// draws with the previous tile's state. Switching lighting changes the
						// effect's technique, and the pass taken before the loop follows only on the
						// call where the switch happens: the next lit tile would draw unlit. So the
						// current technique's pass is applied.
						basicEffect.CurrentTechnique.Passes[0].Apply();
						// Binds this tile's six-vertex buffer; DrawPrimitives then draws 2
						// triangles, which is all six vertices.
						xnaTile.CreateVertexBuffer();
						graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);



					}
				}
			}
		}

		/// <summary>
		/// Returns a copy of the current tiles, so later changes to the dictionary do not affect
		/// the array.
		/// </summary>
		public XnaTile[] getXnaTileArray() {
			return xnaTileDictionary.Values.ToArray();
		}

		/// <summary>
		/// Replaces any colour already stored for the point, so each point has at most one
		/// highlight.
		/// </summary>
		public void JoinHighlight(Point point, Colour colour) {
			if (highlightDictionary.ContainsKey(point)) {
				highlightDictionary.Remove(point);
			}
			highlightDictionary.Add(point, colour);
		}

		public void clearHighlight() {
			highlightDictionary.Clear();
		}
		
		/// <summary>
		/// Any Colour value that has no case here is shown as yellow.
		/// </summary>
		public Vector3 getColourVector(Colour colour) {
			switch (colour) {
				case Colour.YELLOW:
					return yellow;
				case Colour.BLUE:
					return blue;
				case Colour.RED:
					return red;
				case Colour.GREEN:
					return green;
				case Colour.PURPLE:
					return purple;
				case Colour.ORANGE:
					return orange;
				default:
					return yellow;
			}
		}


		/// <summary>
		/// The first tile added at a point is kept, and later tiles with the same point are
		/// ignored.
		/// </summary>
		public void joinXnaTiles(XnaTile tile) {
			if (xnaTileDictionary.ContainsKey(tile.Point))
				return;

			xnaTileDictionary.Add(tile.Point, tile);
		}

		/// <summary>
		/// Clears the map first; unlike joinXnaTiles, Dictionary.Add throws ArgumentException if
		/// two tiles in the array share a Point.
		/// </summary>
		public void setXnaTiles(XnaTile[] array) {
			xnaTileDictionary.Clear();
			for (int i = 0; i < array.Length; i++) {
				xnaTileDictionary.Add(array[i].Point, array[i]);
			}
		}

	}
}
