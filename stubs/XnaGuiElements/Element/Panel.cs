// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts;

namespace Cervebar.CtuFit.XnaGuiElements.Element
{
    /// <summary>
    /// Holds elements placed by its Layout (a row with 10 pixels between, until one is set). It is
    /// as big as its elements need, and at least the size it was given; IncreaseHeight adds to
    /// that.
    /// </summary>
    public class Panel : AbstractElement
    {
        private readonly List<AbstractElement> elements = new List<AbstractElement>();
        private readonly int minWidth, minHeight;
        private int extraHeight;
        private Layout layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);

        public Texture2D BackgroundTexture { get; set; }

        public Panel()
            : this(0, 0, 0, 0)
        {
        }

        public Panel(int width, int height)
            : this(0, 0, width, height)
        {
        }

        public Panel(int x, int y, int width, int height)
        {
            PositionX = x;
            PositionY = y;
            minWidth = width;
            minHeight = height;
        }

        public Layout Layout
        {
            get { return layout; }
            set
            {
                layout = value;
                layout.Arrange(this, elements);
            }
        }

        public override int Width
        {
            get { return System.Math.Max(minWidth, layout.Measure(elements).X); }
        }

        public override int Height
        {
            get { return System.Math.Max(minHeight, layout.Measure(elements).Y) + extraHeight; }
        }

        public void AddElement(AbstractElement element)
        {
            elements.Add(element);
            layout.Join(this, element);
            layout.Arrange(this, elements);
            if (!Enabled)
            {
                element.Disable();
            }
        }

        public void IncreaseHeight(int height)
        {
            extraHeight += height;
            layout.Arrange(this, elements);
        }

        public override void Move(int x, int y)
        {
            int dx = x - PositionX, dy = y - PositionY;
            base.Move(x, y);
            foreach (AbstractElement e in elements)
            {
                e.Move(e.PositionX + dx, e.PositionY + dy);
            }
            layout.Arrange(this, elements);
        }

        public override void UpdateElement(GameTime gameTime)
        {
            foreach (AbstractElement e in elements.ToArray())
            {
                e.UpdateElement(gameTime);
            }
        }

        public override void DrawElement(SpriteBatch spriteBatch)
        {
            if (BackgroundTexture != null)
            {
                spriteBatch.Draw(BackgroundTexture, new Rectangle(PositionX, PositionY, Width, Height), Color.White);
            }
            foreach (AbstractElement e in elements)
            {
                e.DrawElement(spriteBatch);
            }
        }

        public override void Disable()
        {
            base.Disable();
            elements.ForEach(e => e.Disable());
        }

        public override void Enable()
        {
            base.Enable();
            elements.ForEach(e => e.Enable());
        }
    }
}
