/*
 * Full-screen backdrop for menu screens. It loads a background image and two overlay images once
 * and computes their rectangles from the viewport width. Each frame it draws all three in one
 * SpriteBatch pass. The background and title fade with the screen transition, while the middle
 * overlay is always drawn at half opacity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;
using Microsoft.Xna.Framework.Media;
using Sepulcher.BussinesTier;

namespace Sepulcher.ClientSide
{
    class MenuBackgroundScreen : GameScreen
    {

        ContentManager content;
        Texture2D backgroundTexture;
        Rectangle fullscreen;

        Texture2D textureSepulcherBlack;
        Rectangle rectangleSepulcherBlack;

        Texture2D textureSepulcherTitle;
        Rectangle rectangleSepulcherTitle;

        SpriteBatch spriteBatch;
        public MenuBackgroundScreen()
        {
            // Half-second fade in and out; the TransitionAlpha used in Draw moves between 0 and 1
            // over this time.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        public override void Activate(bool instancePreserved)
            {
                if (!instancePreserved)
                {
                    if (content == null)
                           content = new ContentManager(ScreenManager.Game.Services, "Content");

                    spriteBatch = ScreenManager.SpriteBatch;
                    Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

                    fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

                    backgroundTexture = content.Load<Texture2D>("casteluvod");

                    textureSepulcherBlack = content.Load<Texture2D>("screen/mainMenu/background2/sepulcher");
                    // Overlays are centered by subtracting half their fixed width from the middle
                    // of the viewport: at 1280 px this one starts at x = 640 - 550 = 90, and its y
                    // of -130 puts its top 130 px above the screen.
                    rectangleSepulcherBlack = new Rectangle(viewport.Width / 2 - 1100 / 2, -130, 1100, 650);

                    textureSepulcherTitle = content.Load<Texture2D>("screen/mainMenu/background2/title");
                    rectangleSepulcherTitle = new Rectangle(viewport.Width / 2 - 700 / 2, 50, 700, 200);

                }
            }

        public override void Unload()
        {
              // Releases every asset loaded through this screen's own ContentManager, so the
              // textures loaded in Activate must not be drawn after this.
              content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen keeps the base class from transitioning this
            // screen off when a menu covers it, so the backdrop stays up under the menus.
            base.Update(gameTime, otherScreenHasFocus, false);
        }
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();

            // Multiplying every color channel by TransitionAlpha while alpha stays opaque tints
            // toward black rather than toward transparent, so the image fades in from black.
            spriteBatch.Draw(backgroundTexture, fullscreen, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(textureSepulcherBlack, rectangleSepulcherBlack, Color.White * 0.5f);
            spriteBatch.Draw(textureSepulcherTitle, rectangleSepulcherTitle, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            spriteBatch.End();
        }
    }
}
