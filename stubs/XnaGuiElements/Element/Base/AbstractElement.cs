// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.AccessStrategy;

namespace Cervebar.CtuFit.XnaGuiElements.Element.Base
{
    /// <summary>
    /// A rectangle on the screen that updates from the input and draws itself; a disabled element
    /// takes no input.
    /// </summary>
    public abstract class AbstractElement
    {
        public int PositionX { get; protected set; }
        public int PositionY { get; protected set; }
        public virtual int Width { get; protected set; }
        public virtual int Height { get; protected set; }
        public bool Enabled { get; private set; } = true;
        public MouseAccess Access { get; set; } = new MouseAccess(false);

        public virtual void Move(int x, int y)
        {
            PositionX = x;
            PositionY = y;
        }

        public bool Contains(int x, int y)
        {
            return new Rectangle(PositionX, PositionY, Width, Height).Contains(x, y);
        }

        public virtual void UpdateElement(GameTime gameTime)
        {
        }

        public abstract void DrawElement(SpriteBatch spriteBatch);

        public virtual void Disable()
        {
            Enabled = false;
        }

        public virtual void Enable()
        {
            Enabled = true;
        }
    }
}
