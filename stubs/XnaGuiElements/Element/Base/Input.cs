// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Cervebar.CtuFit.XnaGuiElements.Element.Base
{
    /// <summary>
    /// The mouse and keyboard of this frame and of the frame before, read once per frame for all
    /// elements, so a click is seen once: a screen that opens under a pressed button does not take
    /// that press for its own.
    /// </summary>
    internal static class Input
    {
        private static System.TimeSpan frame = System.TimeSpan.MinValue;
        public static MouseState Mouse, PreviousMouse;
        public static KeyboardState Keyboard, PreviousKeyboard;

        public static void Refresh(GameTime gameTime)
        {
            if (gameTime.TotalGameTime == frame)
            {
                return;
            }
            bool first = frame == System.TimeSpan.MinValue;
            frame = gameTime.TotalGameTime;
            PreviousMouse = Mouse;
            PreviousKeyboard = Keyboard;
            Mouse = Microsoft.Xna.Framework.Input.Mouse.GetState();
            Keyboard = Microsoft.Xna.Framework.Input.Keyboard.GetState();
            if (first)
            {
                PreviousMouse = Mouse;
                PreviousKeyboard = Keyboard;
            }
        }

        public static bool LeftClick
        {
            get { return Mouse.LeftButton == ButtonState.Pressed && PreviousMouse.LeftButton == ButtonState.Released; }
        }

        public static bool KeyPressed(Keys key)
        {
            return Keyboard.IsKeyDown(key) && PreviousKeyboard.IsKeyUp(key);
        }
    }
}
