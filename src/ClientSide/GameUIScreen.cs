/*
 * Draws the bottom bar: Activate builds the portrait and one SkillButton per skill into a
 * renderer, and each Draw paints the bar texture, the hero's name and actual attributes against
 * the maximum, and the players' names, then lets the renderer draw. Nothing is drawn until
 * registerGameLogic has stored a GameLogic.
 */
using System.Collections.Generic;
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Render;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Sepulcher.ClientSide.Information;
using Sepulcher.ClientSide.Information.HeroeTypes;
using Sepulcher.ClientSide.SepulcherComponents;

namespace Sepulcher.ClientSide
{
    /// <summary>
    /// The bar at the bottom of the game: the hero's portrait, its current attributes against its
    /// maximum, a button for each of its skills and the players in the room. It shows once the game
    /// logic has connected and registered itself.
    /// </summary>
    class GameUIScreen : RenderScreen
    {
        private const int BarHeight = 110;

        private readonly GameInformation gameInformation;
        private readonly List<Player> players = new List<Player>();
        private GameLogic.GameLogic gameLogic;
        private HeroeAttributes actualAttributes;
        private Texture2D barTexture;
        private SpriteFont font;
        /// <summary>
        /// Empty until Activate sizes it, so IsMouseOnUI returns false for every point before then.
        /// </summary>
        private Rectangle bar;

        public GameUIScreen(GameInformation gameInformation)
        {
            this.gameInformation = gameInformation;
            actualAttributes = gameInformation.Heroe.ActualAttr;
        }

        public void registerGameLogic(GameLogic.GameLogic gameLogic)
        {
            this.gameLogic = gameLogic;
        }

        public void setActualAttributes(HeroeAttributes attributes)
        {
            actualAttributes = attributes;
        }

        public void addChatPlayer(Player player)
        {
            // No duplicate check: a player added twice is listed twice.
            players.Add(player);
        }

        public bool IsMouseOnUI(int x, int y)
        {
            return bar.Contains(x, y);
        }

        public override void Activate(bool instancePreserved)
        {
            // A preserved instance keeps the bar, renderer and buttons it built before, so nothing
            // is rebuilt.
            if (instancePreserved)
            {
                return;
            }
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Example: on a 1280 by 720 viewport the bar covers x 0 to 1280 and y 610 to 720.
            bar = new Rectangle(0, viewport.Height - BarHeight, viewport.Width, BarHeight);
            barTexture = content.Load<Texture2D>("UI/dialogBackground");
            font = content.Load<SpriteFont>("fonts/gamefont14");

            renderer = new SimpleRender(ScreenManager.GraphicsDevice);
            Heroe heroe = gameInformation.Heroe;
            Icon portrait = new Icon(10, bar.Y + 10, 90, 90, content.Load<Texture2D>(heroe.PathMenuInformation));
            renderer.AddElement(portrait);

            // Buttons start at x 350 and step 56 pixels, 50 wide plus a 6 pixel gap; three skills
            // sit at 350, 406 and 462.
            int x = 350;
            foreach (Skill skill in heroe.skills.Values)
            {
                // Each button takes gameLogic as it is now, so a registerGameLogic call after
                // Activate does not reach the buttons.
                SkillButton button = new SkillButton(50, 50, gameLogic, skill);
                button.LoadComponentContent(content);
                button.Move(x, bar.Y + 30);
                renderer.AddElement(button);
                x += 56;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Returning here also skips base.Draw, so the portrait and buttons stay hidden too.
            if (gameLogic == null)
            {
                return;
            }
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            HeroeAttributes max = gameInformation.Heroe.MaxAttr;
            spriteBatch.Begin();
            spriteBatch.Draw(barTexture, bar, Color.White);
            // Three lines: the name, then Lifes and Armor, then Speed and Actions, each as
            // actual/max, for example Lifes 3/5.
            string attributes = gameInformation.Heroe.Name + "\nLifes " + actualAttributes.Lifes + "/" + max.Lifes
                + "   Armor " + actualAttributes.Armor + "/" + max.Armor
                + "\nSpeed " + actualAttributes.Speed + "/" + max.Speed
                + "   Actions " + actualAttributes.Actions + "/" + max.Actions;
            spriteBatch.DrawString(font, attributes, new Vector2(110, bar.Y + 10), Color.Wheat);
            int y = bar.Y + 10;
            foreach (Player player in players)
            {
                // Names stack downward from 10 below the bar's top, 150 pixels in from its right
                // edge, one font line apart.
                spriteBatch.DrawString(font, player.Name, new Vector2(bar.Right - 150, y), Color.Wheat);
                y += font.LineSpacing;
            }
            spriteBatch.End();
            // Runs after End, so the renderer's portrait and buttons are drawn over the bar
            // texture.
            base.Draw(gameTime);
        }
    }
}
