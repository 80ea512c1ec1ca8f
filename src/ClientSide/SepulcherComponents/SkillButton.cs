/*
 * Provides an image button for one skill that asks the game to use that skill when clicked, and
 * takes its three state textures from the skill's texture paths.
 */
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Sepulcher.ClientSide.Information;
using Microsoft.Xna.Framework.Content;
using Sepulcher.XNA;
using Microsoft.Xna.Framework.Graphics;

namespace Sepulcher.ClientSide.SepulcherComponents
{
    class SkillButton : Cervebar.CtuFit.XnaGuiElements.Element.Button, IHasContent
    {
        Skill skill;

        public SkillButton(int width, int height, IXnaGame xnaLogic, Skill skill) : base(width, height)
        {
            this.skill = skill;
            // The click is ignored when no game logic was given, so the button can be built
            // without one.
            ButtonAction_DOWN_LEFT = () =>
            {
                if (xnaLogic != null)
                {
                    xnaLogic.wantUseSkill(this.skill.SkillNumber);
                }
            };
        }

        public void LoadComponentContent(ContentManager content)
        {
            // Every state gets the idle texture first. Then pressed and hover are replaced with
            // their own images.
            setAllTextures(content.Load<Texture2D>(skill.PathTexture_NOTAFFECTED));
            PressedTexture = content.Load<Texture2D>(skill.PathTexture_PRESSED);
            HoverTexture = content.Load<Texture2D>(skill.PathTexture_HOVER);
        }

    }
}
