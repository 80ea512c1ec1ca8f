using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Sepulcher.Models;
using Sepulcher.XNA.Utils;

namespace Sepulcher.XNA.billboard
{

    class BillboardPainter
    {
        public BillboardPainter()
        { 

        }
    }
}
