/*
 * Builds a static credits page over a given background screen. Activate loads fonts and button
 * textures, then fills the inherited renderer with a centred Back button, a heading and a panel of
 * rows, each holding an icon, a name and a role line. No per-frame logic lives here, so drawing
 * and input are left to the base class through that renderer. Back loads a fresh menu background
 * and main menu through the loading screen, then exits this screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;
using Cervebar.CtuFit.XnaGuiElements;
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.AccessStrategy;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts;
using Cervebar.CtuFit.XnaGuiElements.Render;

namespace Sepulcher.ClientSide
{
    class CreditScreen : RenderScreen
    {
        /// <summary>
        /// The background screen is only handed to the base constructor; nothing here keeps it.
        /// </summary>
        public CreditScreen(GameScreen background)
            : base(background)
        {

        }

        public override void Activate(bool instancePreserved)
        {
            // Elements are built only on a fresh activation; a preserved instance keeps what it
            // built before.
            if (!instancePreserved)
            {
                // The inherited content manager is created only when missing and reused otherwise,
                // rooted at the Content folder.
                if (content == null)
                {
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                }

                SpriteFont gameFont = content.Load<SpriteFont>("fonts/gamefont14");

                SpriteFont gameFontBig = content.Load<SpriteFont>("fonts/gamefont20");
                SpriteFont gameFontMedium = content.Load<SpriteFont>("fonts/gamefont18");

                Texture2D notAffectedButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_UP");
                Texture2D pressedButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_DOWN");
                Texture2D hoverButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_HOVER");
                Color textColor = Color.Wheat;
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

                // A new renderer replaces any earlier one, and every element below is added to it.
                renderer = new SimpleRender(ScreenManager.GraphicsDevice);

                int buttonWidth = 200;
                int buttonHeight = 70;

                Button back = new Button(buttonWidth, buttonHeight, gameFont, "Back");
                back.setAllTextures(notAffectedButton);
                back.PressedTexture = pressedButton;
                back.HoverTexture = hoverButton;
                back.ButtonAction_DOWN_LEFT = backSelected;
                // Centres the button horizontally with 20 pixels below it: on a 1280x720 viewport
                // with the 200x70 button, x = 640 - 100 = 540 and y = 720 - 70 - 20 = 630.
                back.Move(viewport.Width / 2 - back.Width / 2, viewport.Height - back.Height - 20);
                back.Access = new MouseAccess(false);
                renderer.AddElement(back);

                Label label1 = new Label("The designers", gameFontBig);
                // The heading is centred by its own width, 60 pixels from the top.
                label1.Move(viewport.Width / 2 - label1.Width / 2, 60);
                label1.TextColor = textColor;
                renderer.AddElement(label1);

                Panel wholeCrew = new Panel();
                // Rows stack vertically 20 pixels apart, aligned left; inside each row the icon,
                // name and role sit side by side 10 pixels apart, centred.
                wholeCrew.Layout = new VerticalLayout(20, VerticalLayout.Align.LEFT);

                Panel row = new Panel();
                row.Layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);
                Icon icon = new Icon(content.Load<Texture2D>("credits/member1"));
                row.AddElement(icon);
                Label name = new Label("Alex Doe", gameFontBig);
                name.TextColor = textColor;
                row.AddElement(name);
                Label job = new Label("Game logic, Artificial Inteligence, Design of Server side", gameFont);
                job.TextColor = textColor;
                row.AddElement(job);
                wholeCrew.AddElement(row);

                Panel row2 = new Panel();
                row2.Layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);
                Icon icon2 = new Icon(content.Load<Texture2D>("credits/member2"));
                row2.AddElement(icon2);
                Label name2 = new Label("Sam Roe", gameFontBig);
                name2.TextColor = textColor;
                row2.AddElement(name2);
                Label job2 = new Label("2D design, Game User Interface, Design of Client side", gameFont);
                job2.TextColor = textColor;
                row2.AddElement(job2);
                wholeCrew.AddElement(row2);

                Panel row3 = new Panel();
                row3.Layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);
                Icon icon3 = new Icon(content.Load<Texture2D>("credits/member3"));
                row3.AddElement(icon3);
                Label name3 = new Label("Kim Poe", gameFontBig);
                name3.TextColor = textColor;
                row3.AddElement(name3);
                Label job3 = new Label("Motion of 3D models, Design textures and bones of 3D", gameFont);
                job3.TextColor = textColor;
                row3.AddElement(job3);
                wholeCrew.AddElement(row3);

                Panel row4 = new Panel();
                row4.Layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);
                Icon icon4 = new Icon(content.Load<Texture2D>("credits/member4"));
                row4.AddElement(icon4);
                Label name4 = new Label("Lee Moe", gameFontBig);
                name4.TextColor = textColor;
                row4.AddElement(name4);
                Label job4 = new Label("Mentor of team", gameFont);
                job4.TextColor = textColor;
                row4.AddElement(job4);
                wholeCrew.AddElement(row4);

                // Moved only after all four rows are added, so the Width used for centring is read
                // with the rows in place; the top sits at 150, below the heading.
                wholeCrew.Move(viewport.Width / 2 - wholeCrew.Width / 2, 150);

                renderer.AddElement(wholeCrew);
                
            }
        }
        /// <summary>
        /// The background is passed before the menu so it is added first and lies beneath it; true
        /// marks the load as slow and null leaves the controlling player unset.
        /// </summary>
        void backSelected()
        {
            MenuBackgroundScreen menu = new MenuBackgroundScreen();
            LoadingScreen.Load(ScreenManager, true, null, menu, new MainMenuScreen(menu));
            ExitScreen();
        }
    }
}
