/*
 * Shows one button per hero in a centred horizontal row and keeps the choice as a ModelType, which
 * setChoosenHeroe writes and getSelectedHeroeType reads. The buttons list runs parallel to heroes,
 * index for index, and each button is built with this component and its hero.
 */
using System.Collections.Generic;
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Sepulcher.ClientSide.Information.HeroeTypes;
using Sepulcher.ClientSide.SepulcherComponents;
using SepulcherCommon.Enums;

namespace Sepulcher.uimodel
{
    /// <summary>
    /// The heroes' portraits side by side; a click on one chooses that hero, and the chosen one
    /// stays lit. The first hero is chosen from the start.
    /// </summary>
    class ChooseHeroeComponent : Panel, IChooseHeroe, IHasContent
    {
        private readonly List<ChooseHeroeButton> buttons = new List<ChooseHeroeButton>();
        /// <summary>
        /// Order matters: index 0 is the starting choice, and index i pairs with buttons[i].
        /// </summary>
        private readonly List<Heroe> heroes = new List<Heroe> { new Fler(), new Revia(), new Siofor() };
        private ModelType choosen;

        public ChooseHeroeComponent()
        {
            Layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);
            foreach (Heroe heroe in heroes)
            {
                ChooseHeroeButton button = new ChooseHeroeButton(110, 110, this, heroe);
                buttons.Add(button);
                AddElement(button);
            }
            choosen = heroes[0].ModelType;
        }

        public void setChoosenHeroe(ModelType modelType)
        {
            choosen = modelType;
        }

        public ModelType getSelectedHeroeType()
        {
            return choosen;
        }

        public void LoadComponentContent(ContentManager content)
        {
            buttons.ForEach(b => b.LoadComponentContent(content));
        }

        public override void UpdateElement(GameTime gameTime)
        {
            base.UpdateElement(gameTime);
            for (int i = 0; i < buttons.Count; i++)
            {
                // Runs after the base update. The |= only sets Hover and never clears it, so the
                // chosen hero's button is lit even without the mouse, and the others keep their
                // value.
                buttons[i].Hover |= heroes[i].ModelType == choosen;
            }
        }
    }
}
