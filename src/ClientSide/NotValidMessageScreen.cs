using System;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Cervebar.CtuFit.XnaGuiElements;
using Cervebar.CtuFit.XnaGuiElements.Render;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Cervebar.CtuFit.XnaGuiElements.Element;
using Microsoft.Xna.Framework.Content;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.AccessStrategy;
using Sepulcher.XNA;

namespace Sepulcher.ClientSide
{
    /// <summary>
    /// Shows a modal message with an OK button over the screen that opened it, dimming what lies
    /// behind. Activate builds a fixed-size panel holding an inner column of the message label and
    /// the button, and centres both in the viewport. Update and Draw only pass through to that
    /// panel, so Activate must run first. Closing goes through the overridden ExitScreen, which
    /// re-enables the parent renderer's elements before the normal exit.
    /// </summary>
    class NotValidMessageScreen : GameScreen
        {
        String message;
        Texture2D gradientTexture;
        Renderer parentRenderer;
        Panel panel;
        public NotValidMessageScreen(string message, Renderer parentRenderer)
        {
            this.message = message;
            // As a popup it leaves the screens beneath visible; it fades in over 0.2 s and out
            // over 0.5 s.
            IsPopup = true;
            this.parentRenderer = parentRenderer;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.5); 
        }

        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                // Uses the game's shared content manager, so loaded assets are not tied to this
                // screen's lifetime.
                ContentManager content = ScreenManager.Game.Content;
                
                SpriteFont gameFont = content.Load<SpriteFont>("fonts/gamefont14");

                panel = new Panel(400, 200);
                panel.Layout = new FreeDesignLayout();

                // This starting position is overwritten by the Move at the end of Activate.
                Panel inner = new Panel(100, 0, 200, 200);
                inner.Layout = new VerticalLayout(10, VerticalLayout.Align.CENTER);

                Label label = new Label(message, gameFont);
                inner.AddElement(label);

                Texture2D notAffectedButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_UP");
                Texture2D pressedButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_DOWN");
                Texture2D hoverButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_HOVER");


                int width = 200;
                int height = 70;

                Button okButton = new Button(width, height, gameFont, "OK");
                okButton.setAllTextures(notAffectedButton);
                okButton.PressedTexture = pressedButton;
                okButton.HoverTexture = hoverButton;
                // OK calls the overridden ExitScreen, so it also re-enables the parent's elements.
                okButton.ButtonAction_DOWN_LEFT = ExitScreen;
                okButton.Access = new MouseAccess(false);
                inner.AddElement(okButton);

                panel.AddElement(inner);

                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

                // On 1280x720 the 400x200 panel goes to x1 = 640 - 200 = 440 and y1 = 360 - 100 =
                // 260.
                int x1 = viewport.Width / 2 - panel.Width / 2;
                int y1 = viewport.Height / 2 - panel.Height / 2;

                int x2 = viewport.Width / 2 - inner.Width / 2;

                panel.BackgroundTexture = gradientTexture = content.Load<Texture2D>("UI/dialogBackground");

                panel.Move(x1, y1);
                // Placed after the panel so it reads the panel's new top; with the numbers above
                // it starts at y = 320.
                inner.Move(x2, panel.PositionY + 60);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            
            panel.UpdateElement(gameTime);

        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Color fadeColor = Color.White * TransitionAlpha;

            // Darkens what lies behind by up to two thirds: at transition alpha 1.0 the amount is
            // 0.667.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2/3);

            spriteBatch.Begin();

            panel.DrawElement(spriteBatch);

            spriteBatch.End();
        }

        public override void ExitScreen()
        {
            // Runs before the base exit so the parent's elements are usable again as this popup
            // closes.
            parentRenderer.EnableElements();
            base.ExitScreen();
        }
    }
}
