// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using System.Collections.Generic;

namespace Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts
{
    /// <summary>
    /// Lines the elements up from the left with gap pixels between them, each on the panel's top
    /// edge (Top) or centred down it (CENTER).
    /// </summary>
    public class HorizontalLayout : Layout
    {
        public enum Align
        {
            CENTER,
            Top
        }

        private readonly int gap;
        private readonly Align align;

        public HorizontalLayout(int gap, Align align)
        {
            this.gap = gap;
            this.align = align;
        }

        public override Microsoft.Xna.Framework.Point Measure(IList<AbstractElement> elements)
        {
            int width = 0, height = 0;
            foreach (AbstractElement e in elements)
            {
                width += e.Width;
                height = System.Math.Max(height, e.Height);
            }
            return new Microsoft.Xna.Framework.Point(width + gap * System.Math.Max(0, elements.Count - 1), height);
        }

        public override void Arrange(Panel panel, IList<AbstractElement> elements)
        {
            int x = panel.PositionX;
            foreach (AbstractElement e in elements)
            {
                int y = align == Align.Top ? panel.PositionY : panel.PositionY + (panel.Height - e.Height) / 2;
                e.Move(x, y);
                x += e.Width + gap;
            }
        }
    }
}
