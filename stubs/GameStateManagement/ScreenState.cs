// Stand-in for the GameStateManagement screen library (not available here), written from the
// game's calls.
namespace GameStateManagement
{
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden
    }
}
