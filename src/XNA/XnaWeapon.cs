/*
 * Draws a weapon model attached to a bone, identified by its index. The constructor chooses a
 * fixed model-space rotation for bone index 8, and Draw puts that rotation before the caller's
 * world matrix. It then sets projection, view, world and default lighting on every mesh effect
 * before drawing the mesh.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sepulcher.XNA
{
    public class XnaWeapon
    {
        public int boneIndex { get; private set; }
        protected Model model;

        protected Matrix defaultTransformMatrix = Matrix.Identity;

        public XnaWeapon(int index, Model m)
        {
            this.boneIndex = index;
            this.model = m;

            if (boneIndex == 8)
            {
                // Pitch of Pi turns the model 180 degrees about the X axis; every other bone index
                // keeps the identity matrix.
                defaultTransformMatrix = Matrix.CreateFromYawPitchRoll(0, MathHelper.Pi, 0);
            }
        }

        public void Draw(BoundingFrustum bf, Matrix viewMatrix, Matrix projectionMatrix,Matrix worldMatrix)
        {   
            // XNA uses row vectors, so the default rotation is applied in model space before the
            // world transform moves the weapon.
            worldMatrix = defaultTransformMatrix * worldMatrix;

            foreach (ModelMesh mesh in model.Meshes)
            {
                // Each effect is cast to BasicEffect by the foreach, so a mesh with any other
                // effect type throws InvalidCastException.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.Projection = projectionMatrix;
                    effect.View = viewMatrix;
                    effect.World = worldMatrix;
                    effect.EnableDefaultLighting();
                }
                mesh.Draw();
            }
        }
    }
}
