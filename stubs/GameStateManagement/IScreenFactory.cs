// Stand-in for the GameStateManagement screen library (not available here), written from the
// game's calls.
using System;

namespace GameStateManagement
{
    /// <summary>
    /// Makes a screen of a given type; the game registers one as a service.
    /// </summary>
    public interface IScreenFactory
    {
        GameScreen CreateScreen(Type screenType);
    }

    public class ScreenFactory : IScreenFactory
    {
        public GameScreen CreateScreen(Type screenType)
        {
            return (GameScreen)Activator.CreateInstance(screenType);
        }
    }
}
