/*
 * Contract for a visual effect that is drawn with view and projection matrices, updated, given an
 * owner hero, and polled through block and Finished.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SepulcherCommon;
using Microsoft.Xna.Framework.Content;

namespace Sepulcher.XNA.VisualEffects
{
    public interface VisualEffect
    {
        void draw(Matrix viewMatrix, Matrix projectionMatrix);
        void update();
        bool block();
        bool Finished();
        void setOwner(XnaHeroe heroe);
    }
}
