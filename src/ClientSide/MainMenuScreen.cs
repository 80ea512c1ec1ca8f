/*
 * Main menu screen built on RenderScreen. On first activation it loads a font and one set of
 * button textures, builds three buttons into a menu, centers the menu horizontally near the bottom
 * of the viewport and hands it to a SimpleRender for drawing. Each button's press action is one of
 * the private handlers below. Two of them replace this menu with a new screen pair through
 * LoadingScreen, and the third ends the game.
 */
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Cervebar.CtuFit.XnaGuiElements.Elements.Menu;
using Cervebar.CtuFit.XnaGuiElements.Render;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Sepulcher.ClientSide
{
    class MainMenuScreen : RenderScreen
    {
        public MainMenuScreen(GameStateManagement.GameScreen background)
            : base(background)
        {
        }
        public override void Activate(bool instancePreserved)
        {
            // Setup runs only for a new screen; when the screen manager restores a preserved
            // instance, nothing here is rebuilt.
            if (!instancePreserved)
            {
                // The ContentManager is created only once and is rooted at "Content", the same
                // root Gate gives the game, so the asset names below are relative to that folder.
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                SpriteFont font = content.Load<SpriteFont>("fonts/gamefont14");

                // All three buttons share the same three texture objects loaded once here.
                Texture2D notAffectedButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_UP");
                Texture2D pressedButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_DOWN");
                Texture2D hoverButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_HOVER");
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

                int width = 230;
                int height = 66;
                Button multiplayerButton = new Button(width, height, font, "Multiplayer");
                multiplayerButton.setAllTextures(notAffectedButton);
                multiplayerButton.PressedTexture = pressedButton;
                multiplayerButton.HoverTexture = hoverButton;
                multiplayerButton.ButtonAction_PRESS_KEY = multiplayerSelected;
                Button creditsButton = new Button(width, height, font, "Credits");
                creditsButton.setAllTextures(notAffectedButton);
                creditsButton.PressedTexture = pressedButton;
                creditsButton.HoverTexture = hoverButton;
                creditsButton.ButtonAction_PRESS_KEY = creditsSelected;
                Button exitButton = new Button(width, height, font, "Exit");
                exitButton.setAllTextures(notAffectedButton);
                exitButton.PressedTexture = pressedButton;
                exitButton.HoverTexture = hoverButton;
                exitButton.ButtonAction_PRESS_KEY = exitSelected;

                Cervebar.CtuFit.XnaGuiElements.Elements.Menu.Menu menu = new Cervebar.CtuFit.XnaGuiElements.Elements.Menu.Menu();
                menu.AddElement(multiplayerButton);
                menu.AddElement(creditsButton);
                menu.AddElement(exitButton);
                // x centers the 230 px wide menu: on a 1280 px viewport it is 640 - 115 = 525.
                int x = viewport.Width / 2 - width / 2;
                // menu.Height is read after all three buttons are added, so the menu's bottom edge
                // sits 50 px above the bottom of the screen.
                int y = viewport.Height - menu.Height - 50;
                menu.Move(x, y);

                //renderer
                this.renderer = new SimpleRender(ScreenManager.GraphicsDevice);
                renderer.AddElement(menu);
            }
        }

        /// <summary>
        /// Builds a fresh MenuBackgroundScreen and passes it both in the loading list and to the
        /// multiplayer menu's constructor, with the background first in the array. ExitScreen then
        /// asks the manager to remove this main menu.
        /// </summary>
        private void multiplayerSelected()
        {
            MenuBackgroundScreen background = new MenuBackgroundScreen();
            LoadingScreen.Load(ScreenManager, true, null, new GameStateManagement.GameScreen[] { background, new MultiplayerMenuScreen(background) });

            ExitScreen();
        }
        /// <summary>
        /// Same hand-off as multiplayerSelected, but with the plain BackgroundScreen and the
        /// credits screen.
        /// </summary>
        private void creditsSelected()
        {
            BackgroundScreen background = new BackgroundScreen();
            LoadingScreen.Load(ScreenManager, true, null, new GameStateManagement.GameScreen[] { background, new CreditScreen(background) });

            ExitScreen();
        }

        /// <summary>
        /// Game.Exit ends the run loop; in Gate this leads to OnExiting, which calls stopThread on
        /// every registered object.
        /// </summary>
        private void exitSelected()
        {
            ScreenManager.Game.Exit();
        }
    }
}
