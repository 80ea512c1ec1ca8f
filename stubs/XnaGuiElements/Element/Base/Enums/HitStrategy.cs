// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
namespace Cervebar.CtuFit.XnaGuiElements.Element.Base.Enums
{
    /// <summary>
    /// HIT_RECTANGLE: the whole rectangle takes the mouse; HIT_TEXTURE_ONLY: only the texture's
    /// opaque pixels do.
    /// </summary>
    public enum HitStrategy
    {
        HIT_RECTANGLE,
        HIT_TEXTURE_ONLY
    }
}
