// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
namespace Cervebar.CtuFit.XnaGuiElements.Element.Base.AccessStrategy
{
    /// <summary>
    /// The element is worked with the mouse, which is also what an element does without an access
    /// set. Every caller passes false for the keyboard.
    /// </summary>
    public class MouseAccess
    {
        public MouseAccess(bool keyboard)
        {
        }
    }
}
