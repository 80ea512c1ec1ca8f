/*
 * Button that stands for one hero in a hero-choosing UI. Pressing the left mouse button down on it
 * reports that hero's ModelType to the IChooseHeroe callback. Its images come from the hero's icon
 * paths once LoadComponentContent is given a ContentManager.
 */
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.Enums;
using Microsoft.Xna.Framework.Content;
using Sepulcher.ClientSide.Information.HeroeTypes;

namespace Sepulcher.ClientSide.SepulcherComponents
{
    class ChooseHeroeButton : Button, IHasContent
    {
        private IChooseHeroe callback;
        private Heroe heroe;
        public ChooseHeroeButton(int width, int height, IChooseHeroe callback, Heroe heroe)
            : base(width, height)
        {
            this.heroe = heroe;
            this.callback = callback;
            // The anonymous delegate captures the constructor parameters, not the fields, and
            // reports the hero given at construction.
            ButtonAction_DOWN_LEFT = new AbstractButton.ButtonAction(delegate() { callback.setChoosenHeroe(heroe.ModelType);  });
            HitStrategyProp = HitStrategy.HIT_TEXTURE_ONLY;
        }

        #region IHasContent Member

        public void LoadComponentContent(ContentManager content)
        {
            // The not-selected icon goes to all states first; pressed and hover then get their own
            // images.
            setAllTextures(content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(heroe.PathSmallMenuIcon_NOTSELECTED));
            PressedTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(heroe.PathSmallMenuIcon_PRESSED);
            HoverTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(heroe.PathSmallMenuIcon_HOVER);
        }

        #endregion
    }
}
