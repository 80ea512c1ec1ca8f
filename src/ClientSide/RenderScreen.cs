using Cervebar.CtuFit.XnaGuiElements.Render;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Sepulcher.ClientSide
{
    /// <summary>
    /// Base of the screens made of GUI elements: it updates its renderer while it has the focus
    /// and is enabled, checks Escape while it is enabled, draws the renderer, and unloads its
    /// content when it is removed.
    /// </summary>
    class RenderScreen : GameScreen
    {
        protected ContentManager content;
        protected Renderer renderer;
        protected KeyboardState previousKeyboardState;
        protected GameScreen background;
        private bool enabled = true;

        public RenderScreen()
        {
        }

        public RenderScreen(GameScreen background)
        {
            this.background = background;
        }

        /// <summary>
        /// Freezes the screen: its elements take no input until Enable.
        /// </summary>
        public virtual void Disable()
        {
            enabled = false;
        }

        public virtual void Enable()
        {
            enabled = true;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (enabled && !IsExiting)
            {
                if (!otherScreenHasFocus && renderer != null)
                {
                    renderer.Update(gameTime);
                }
                // The keys that checkEscape records are not kept: a screen's own key checks after
                // this call compare with the keys of the last frame, which it recorded itself.
                KeyboardState keys = previousKeyboardState;
                checkEscape();
                previousKeyboardState = keys;
            }
        }

        protected virtual void checkEscape()
        {
        }

        public override void Draw(GameTime gameTime)
        {
            if (renderer != null)
            {
                renderer.Draw(gameTime);
            }
        }

        public override void Unload()
        {
            if (content != null)
            {
                content.Unload();
            }
        }
    }
}
