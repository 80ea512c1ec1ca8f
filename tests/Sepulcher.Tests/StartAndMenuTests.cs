/*
 * Checks the game's start state, keyboard navigation of the main menu through the loading screen,
 * and that Exit calls stopThread on each worker registered with the Gate.
 */
using System.Linq;
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Sepulcher.BussinesTier;
using Sepulcher.ClientSide;
using Xunit;

namespace Sepulcher.Tests
{
    public class StartAndMenuTests
    {
        class Worker : IStopable
        {
            public bool Stopped;

            public void stopThread()
            {
                Stopped = true;
            }
        }

        [Fact]
        public void TheGameStartsOnTheMainMenuOverTheBackground()
        {
            using (TestGame game = new TestGame())
            {
                Assert.Equal("Sepulcher", game.Gate.Window.Title);
                Assert.IsType<BackgroundScreen>(game.Screens[0]);
                // The main menu sits above the background, with its buttons in the order
                // Multiplayer, Credits, Exit.
                Assert.IsType<MainMenuScreen>(game.Screens[1]);
                Assert.Equal(new[] { "Multiplayer", "Credits", "Exit" },
                    TestGame.Elements(game.Screens[1]).OfType<Button>().Select(b => TestGame.Field<string>(b, "text")));
            }
        }

        [Fact]
        public void DownAndEnterPressTheNextItemThroughTheLoadingScreen()
        {
            using (TestGame game = new TestGame())
            {
                // Down, Down, Up ends one step past the first item. Enter must then open Credits,
                // the second of the three buttons.
                game.Key(Keys.Down);
                game.Key(Keys.Down);
                game.Key(Keys.Up);
                game.Key(Keys.Enter);
                // The loading screen is already present right after Enter, before the credits
                // screen arrives.
                Assert.Contains(game.Screens, s => s is LoadingScreen);

                game.FramesUntil(() => game.Screens.Any(s => s is CreditScreen));
                // Once credits show, both the loading screen and the main menu are gone.
                Assert.DoesNotContain(game.Screens, s => s is LoadingScreen || s is MainMenuScreen);
            }
        }

        [Fact]
        public void ExitEndsTheGameAndStopsTheWorkers()
        {
            using (TestGame game = new TestGame())
            {
                Worker worker = new Worker();
                // The worker is handed to the Gate, so the Exit click must reach its stopThread.
                game.Gate.registerToClose(worker);

                game.Click(TestGame.Button(game.Screens[1], "Exit"));

                Assert.True(worker.Stopped);
            }
        }
    }
}
