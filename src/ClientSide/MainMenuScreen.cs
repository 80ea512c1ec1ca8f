using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Cervebar.CtuFit.XnaGuiElements.Elements.Menu;
using Cervebar.CtuFit.XnaGuiElements.Render;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Sepulcher.ClientSide
{
    /// <summary>
    /// Main menu with Multiplayer, Credits and Exit buttons over the background screen it is given.
    /// </summary>
    class MainMenuScreen : RenderScreen
    {
        public MainMenuScreen(GameStateManagement.GameScreen background)
            : base(background)
        {
        }
        public override void Activate(bool instancePreserved)
        {
            // Buttons and renderer are built only on a fresh activation.
            if (!instancePreserved)
            {
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                SpriteFont font = content.Load<SpriteFont>("fonts/gamefont14");

                Texture2D tex1 = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_UP");
                Texture2D tex2 = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_DOWN");
                Texture2D tex3 = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_HOVER");
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

                // All three buttons share this size and the same three textures.
                int width = 230;
                int height = 66;
                Button b1 = new Button(width, height, font, "Multiplayer");
                b1.setAllTextures(tex1);
                b1.PressedTexture = tex2;
                b1.HoverTexture = tex3;
                b1.ButtonAction_PRESS_KEY = multiplayerSelected;
                Button b2 = new Button(width, height, font, "Credits");
                b2.setAllTextures(tex1);
                b2.PressedTexture = tex2;
                b2.HoverTexture = tex3;
                b2.ButtonAction_PRESS_KEY = creditsSelected;
                Button b3 = new Button(width, height, font, "Exit");
                b3.setAllTextures(tex1);
                b3.PressedTexture = tex2;
                b3.HoverTexture = tex3;
                b3.ButtonAction_PRESS_KEY = exitSelected;

                Cervebar.CtuFit.XnaGuiElements.Elements.Menu.Menu m = new Cervebar.CtuFit.XnaGuiElements.Elements.Menu.Menu();
                m.AddElement(b1);
                m.AddElement(b2);
                m.AddElement(b3);
                // Centres a 230 px button: at a 1280 wide viewport x is 525.
                int x = viewport.Width / 2 - width / 2;
                // m.Height is read after all three buttons are added, so the menu's bottom edge
                // sits 50 px above the bottom of the screen.
                int y = viewport.Height - m.Height - 50;
                m.Move(x, y);

                //renderer
                this.renderer = new SimpleRender(ScreenManager.GraphicsDevice);
                renderer.AddElement(m);
            }
        }

        private void multiplayerSelected()
        {
            // The new background is passed to the multiplayer menu and loaded along with it.
            MenuBackgroundScreen m = new MenuBackgroundScreen();
            LoadingScreen.Load(ScreenManager, true, null, new GameStateManagement.GameScreen[] { m, new MultiplayerMenuScreen(m) });

            // This menu leaves after the next screens have been queued.
            ExitScreen();
        }
        private void creditsSelected()
        {
            // Credits use the plain background screen, not the menu backdrop.
            BackgroundScreen m = new BackgroundScreen();
            LoadingScreen.Load(ScreenManager, true, null, new GameStateManagement.GameScreen[] { m, new CreditScreen(m) });

            ExitScreen();
        }

        private void exitSelected()
        {
            // Exiting triggers Gate.OnExiting, which stops the registered workers.
            ScreenManager.Game.Exit();
        }
    }
}
