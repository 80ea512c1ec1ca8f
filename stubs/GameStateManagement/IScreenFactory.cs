// Stand-in for the GameStateManagement screen library (not available here), written from the
// game's calls.
namespace GameStateManagement
{
    /// <summary>
    /// The screen factory that the game registers as a service; nothing asks it for a screen.
    /// </summary>
    public interface IScreenFactory
    {
    }

    public class ScreenFactory : IScreenFactory
    {
    }
}
