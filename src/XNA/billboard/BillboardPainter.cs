/*
 * Declares an empty painter class with no state or behavior.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sepulcher.XNA.billboard
{

    class BillboardPainter
    {
        public BillboardPainter()
        { 

        }
    }
}
