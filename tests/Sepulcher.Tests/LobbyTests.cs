/*
 * Drives the real game through TestGame: the credits screen and its way back, the lobby form's
 * fields, spinner and hero choice, and the popup that an invalid form raises. Each test starts a
 * fresh game, clicks and types into it, then checks screens and private fields by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Microsoft.Xna.Framework.Input;
using Sepulcher.ClientSide;
using Sepulcher.ClientSide.Information;
using Sepulcher.ClientSide.Information.HeroeTypes;
using Sepulcher.ClientSide.SepulcherComponents;
using SepulcherCommon.Enums;
using Xunit;

namespace Sepulcher.Tests
{
    public class LobbyTests
    {
        [Fact]
        public void CreditsShowTheDesignersAndBackReturnsToTheMainMenu()
        {
            using (TestGame game = new TestGame())
            {
                // Screens[1] is the main menu, above the background screen at index 0.
                game.Click(TestGame.Button(game.Screens[1], "Credits"));
                game.FramesUntil(() => game.Screens.Any(s => s is CreditScreen));
                CreditScreen credits = game.Top<CreditScreen>();

                Assert.Contains(TestGame.Elements(credits).OfType<Label>(), l => TestGame.Field<string>(l, "text") == "The designers");
                // Four designers are expected, each with one icon.
                Assert.Equal(4, TestGame.Elements(credits).OfType<Icon>().Count());
                Type[] row = { typeof(Icon), typeof(Label), typeof(Label) };
                // A panel counts only if its children are exactly icon, label, label in that
                // order, so a row with extra or reordered elements does not match.
                Assert.Equal(4, TestGame.Elements(credits).OfType<Panel>().Count(p => TestGame.Field<List<AbstractElement>>(p, "elements").Select(e => e.GetType()).SequenceEqual(row)));

                // The Back click is sent only once the credits screen reports Active.
                game.FramesUntil(() => credits.ScreenState == GameStateManagement.ScreenState.Active);
                game.Click(TestGame.Button(credits, "Back"));
                game.FramesUntil(() => game.Screens.Any(s => s is MainMenuScreen));
            }
        }

        [Fact]
        public void TheFormTypesChoosesAHeroAndCountsPlayersWithinItsBounds()
        {
            using (TestGame game = new TestGame())
            {
                MultiplayerMenuScreen lobby = game.OpenLobby();
                TextField name = TestGame.Field<TextField>(lobby, "textfieldPlayerName");
                TextField room = TestGame.Field<TextField>(lobby, "textfieldRoomCode");
                Spinner spinner = TestGame.Field<Spinner>(lobby, "spinner");
                // The form opens with the name "Player", room "room1" and one player.
                Assert.Equal("Player", name.Text);
                Assert.Equal("room1", room.Text);
                Assert.Equal(1, spinner.getValue());

                // The click gives the room field the keys. Backspace drops the final "1" and D7
                // types "7", giving "room7", while the name field is left as it was.
                game.Click(room);
                game.Key(Keys.Back);
                game.Key(Keys.D7);
                Assert.Equal("room7", room.Text);
                Assert.Equal("Player", name.Text);

                // The arrows stand right of the number's 50-pixel box: the up arrow's art on the
                // upper half, which counts up, the down arrow's on the lower half.
                Assert.EndsWith("upSpinner_NOTAFFECTED", TestGame.Field<AbstractButton>(spinner, "up").NotAffectedTexture.Name);
                // x + 62 falls in the arrow column and y + 22 in its lower, down half. The value
                // stays at 1, so it does not drop below 1.
                game.Click(spinner.PositionX + 62, spinner.PositionY + 22, 1);
                Assert.Equal(1, spinner.getValue());
                // Six clicks on the upper half would take 1 to 7, yet the value ends at 5, so
                // counting up stops at 5.
                for (int i = 0; i < 6; i++)
                    game.Click(spinner.PositionX + 62, spinner.PositionY + 7, 1);
                Assert.Equal(5, spinner.getValue());

                // The third hero button, index 2, is the one expected to yield Siofor below.
                game.Click(TestGame.Elements(lobby).OfType<ChooseHeroeButton>().ElementAt(2));
                game.Click(TestGame.Button(lobby, "Create Game"));

                game.FramesUntil(() => game.Screens.Any(s => s is GameUIScreen));
                // The game screen's private gameInformation carries the form's values: room7, five
                // players and the chosen hero. The server IP matches the SEPULCHER_SERVER_IP value
                // that OpenLobby sets.
                GameInformation information = TestGame.Field<GameInformation>(game.Top<GameUIScreen>(), "gameInformation");
                Assert.IsType<Siofor>(information.Heroe);
                Assert.Equal(ModelType.SIOFOR, information.Heroe.ModelType);
                Assert.Equal("room7", information.RoomCode);
                Assert.Equal(5, information.NumberOfPlayer);
                Assert.Equal("127.0.0.1", information.ServerIP);
                Assert.Equal("Player", information.Player.Name);
            }
        }

        /// <summary>
        /// Each row breaks one field: an empty room code, an IP with an octet of 256 (above 255),
        /// or a name containing "!".
        /// </summary>
        [Theory]
        [InlineData("textfieldRoomCode", "", "Room code can not be empty!")]
        [InlineData("textfieldServerIP", "127.0.0.256", "IP adress is incorrect!")]
        [InlineData("textfieldPlayerName", "Bob!", "Player name is invalid!\nNo special characters allowed!")]
        public void AnInvalidFormShowsItsMessageOverTheDisabledFormUntilOk(string field, string text, string message)
        {
            using (TestGame game = new TestGame())
            {
                MultiplayerMenuScreen lobby = game.OpenLobby();
                TestGame.Field<TextField>(lobby, field).Text = text;

                game.Click(TestGame.Button(lobby, "Connect Game"));
                NotValidMessageScreen popup = game.Top<NotValidMessageScreen>();
                // The popup must be the last, topmost screen.
                Assert.Same(popup, game.Screens.Last());
                Panel panel = TestGame.Field<Panel>(popup, "panel");
                Assert.Contains(TestGame.Elements(panel).OfType<Label>(), l => TestGame.Field<string>(l, "text") == message);
                // While the popup shows, every lobby element, nested ones included, is disabled.
                Assert.All(TestGame.Elements(lobby), e => Assert.False(e.Enabled));

                game.FramesUntil(() => popup.ScreenState == GameStateManagement.ScreenState.Active);
                // Clicking the lobby's Back under the popup leaves the popup on top.
                game.Click(TestGame.Button(lobby, "Back"));
                Assert.Same(popup, game.Screens.Last());

                // Single requires the popup panel to hold exactly one button. Clicking it
                // re-enables the lobby, and the popup then leaves the screen list within the frame
                // limit.
                game.Click(TestGame.Elements(panel).OfType<Button>().Single());
                Assert.All(TestGame.Elements(lobby), e => Assert.True(e.Enabled));
                game.FramesUntil(() => !game.Screens.Contains(popup));
            }
        }
    }
}
