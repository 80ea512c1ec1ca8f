// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;

namespace Cervebar.CtuFit.XnaGuiElements.Elements.Menu
{
    /// <summary>
    /// Buttons stacked 10 pixels apart with one of them selected (the first, to begin with). Up
    /// and Down or the mouse pointer select; Enter, or a click on a button, runs the selected
    /// button's ButtonAction_PRESS_KEY.
    /// </summary>
    public class Menu : AbstractElement
    {
        private const int Gap = 10;
        private readonly List<AbstractButton> buttons = new List<AbstractButton>();

        private int selected;

        public void AddElement(AbstractButton button)
        {
            buttons.Add(button);
            Width = System.Math.Max(Width, button.Width);
            Height = buttons.Count == 1 ? button.Height : Height + Gap + button.Height;
            Move(PositionX, PositionY);
        }

        public override void Move(int x, int y)
        {
            base.Move(x, y);
            foreach (AbstractButton b in buttons)
            {
                b.Move(x, y);
                y += b.Height + Gap;
            }
        }

        public override void UpdateElement(GameTime gameTime)
        {
            Input.Refresh(gameTime);
            if (!Enabled || buttons.Count == 0)
            {
                return;
            }
            if (Input.KeyPressed(Keys.Down))
                selected = (selected + 1) % buttons.Count;
            if (Input.KeyPressed(Keys.Up))
                selected = (selected + buttons.Count - 1) % buttons.Count;

            bool clicked = false;
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].IsHit(Input.Mouse.X, Input.Mouse.Y))
                {
                    // Only a pointer that moved selects, so the keys keep their choice.
                    if (Input.Mouse.Position != Input.PreviousMouse.Position || Input.LeftClick)
                        selected = i;
                    clicked = Input.LeftClick;
                }
            }
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].Hover = i == selected;
                buttons[i].Pressed = i == selected && (clicked || Input.Keyboard.IsKeyDown(Keys.Enter));
            }
            if ((clicked || Input.KeyPressed(Keys.Enter)) && buttons[selected].ButtonAction_PRESS_KEY != null)
            {
                buttons[selected].ButtonAction_PRESS_KEY();
            }
        }

        public override void DrawElement(SpriteBatch spriteBatch)
        {
            foreach (AbstractButton b in buttons)
            {
                b.DrawElement(spriteBatch);
            }
        }
    }
}
