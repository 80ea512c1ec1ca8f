// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using Microsoft.Xna.Framework.Graphics;

namespace Cervebar.CtuFit.XnaGuiElements.Utils
{
    /// <summary>
    /// The textures of one button's states.
    /// </summary>
    public class TextureCrate
    {
        public Texture2D PressedTexture { get; set; }
        public Texture2D NotAffectedTexture { get; set; }
        public Texture2D HoverTexture { get; set; }
        public Texture2D DisabledTexture { get; set; }
    }
}
