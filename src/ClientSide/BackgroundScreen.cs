/*
 * Draws a full-screen backdrop for the menus: one texture stretched over the viewport and faded by
 * the screen's transition alpha, then a fixed-size image centred horizontally. Activate loads the
 * textures and computes the rectangles from the viewport, and Draw reads those fields, so Activate
 * must run before the first Draw. Unload releases everything loaded through the screen's own
 * ContentManager. Update keeps the screen from counting as covered, so it stays drawn beneath
 * other screens.
 */
using System;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Sepulcher.ClientSide {
	class BackgroundScreen : GameScreen{

		ContentManager content;
		Texture2D backgroundTexture;
		Rectangle fullscreen;

        Texture2D textureSepulcherBlack;
        Rectangle rectangleSepulcherBlack;
        Texture2D textureSepulcherTitle;
        Rectangle rectangleSepulcherTitle;
        SpriteBatch spriteBatch;


		public BackgroundScreen() {
			TransitionOnTime = System.TimeSpan.FromSeconds(0.5);
			TransitionOffTime = System.TimeSpan.FromSeconds(0.5);
		}

		public override void Activate(bool instancePreserved) {
			// Loading is skipped when the instance was preserved, so the fields set on the first
			// activation are reused.
			if (!instancePreserved) {
				if (content == null)
					content = new ContentManager(ScreenManager.Game.Services, "Content");

				
                spriteBatch = ScreenManager.SpriteBatch;

				var viewPort = ScreenManager.GraphicsDevice.Viewport;
				fullscreen = new Rectangle(0, 0, viewPort.Width, viewPort.Height);

				backgroundTexture = content.Load<Texture2D>("casteluvod");

                textureSepulcherBlack = content.Load<Texture2D>("screen/mainMenu/background2/sepulcher");
                // Centred on the 1100-pixel width, for example a 1280-wide viewport gives X 90,
                // spanning 90 to 1190; Y -130 puts the top of the image above the screen edge.
                rectangleSepulcherBlack = new Rectangle(viewPort.Width / 2 - 550, -130,1100, 650);
                textureSepulcherTitle = content.Load<Texture2D>("screen/mainMenu/background2/title");
                rectangleSepulcherTitle = new Rectangle(viewPort.Width/2 -350, 50, 700, 200);
			}
		}

		public override void Unload() {
			content.Unload();
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus,
										   bool coveredByOtherScreen) {
			// Passing false instead of coveredByOtherScreen stops the base class from
			// transitioning this screen off whenever another screen lies over it.
			base.Update(gameTime, otherScreenHasFocus, false);
		}

		public override void Draw(GameTime gameTime) {

            spriteBatch.Begin();

            
            // TransitionAlpha scales all three colour channels, so the backdrop fades in from
            // black and back out to black.
            spriteBatch.Draw(backgroundTexture, fullscreen, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            //transparent background
            spriteBatch.Draw(textureSepulcherBlack, rectangleSepulcherBlack,Color.White);

            spriteBatch.End();
		}
	}
}
