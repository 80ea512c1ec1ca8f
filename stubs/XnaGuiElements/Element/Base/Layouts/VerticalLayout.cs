// Stand-in for the Cervebar.CtuFit.XnaGuiElements GUI library (not available here), written from
// the game's calls.
using System.Collections.Generic;

namespace Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts
{
    /// <summary>
    /// Stacks the elements from the top with gap pixels between them, each on the panel's left
    /// edge (LEFT) or centred across it (CENTER); Middle centres the whole stack in the panel both
    /// ways.
    /// </summary>
    public class VerticalLayout : Layout
    {
        public enum Align
        {
            LEFT,
            CENTER,
            Middle
        }

        private readonly int gap;
        private readonly Align align;

        public VerticalLayout(int gap, Align align)
        {
            this.gap = gap;
            this.align = align;
        }

        public override Microsoft.Xna.Framework.Point Measure(IList<AbstractElement> elements)
        {
            int width = 0, height = 0;
            foreach (AbstractElement e in elements)
            {
                width = System.Math.Max(width, e.Width);
                height += e.Height;
            }
            return new Microsoft.Xna.Framework.Point(width, height + gap * System.Math.Max(0, elements.Count - 1));
        }

        public override void Arrange(Panel panel, IList<AbstractElement> elements)
        {
            int y = panel.PositionY;
            if (align == Align.Middle)
            {
                y += (panel.Height - Measure(elements).Y) / 2;
            }
            foreach (AbstractElement e in elements)
            {
                int x = align == Align.LEFT ? panel.PositionX : panel.PositionX + (panel.Width - e.Width) / 2;
                e.Move(x, y);
                y += e.Height + gap;
            }
        }
    }
}
