/*
 * Draws and animates one hero on the client and moves it tile by tile. update runs once per frame:
 * it steps position toward the top tile of path, rebuilds heroeMatrix from position plus a
 * per-type offset, advances the skinned animation, updates attached effects and sinks the hero
 * while dieing is set. Draw combines defaultMatrix (set in setModel), the yaw in orientation and
 * heroeMatrix into one world matrix. It culls with a merged bounding sphere, then draws weapons on
 * bones, meshes and effects. setModel must run before Draw, which reads model.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using SkinnedModel;
using SepulcherCommons.Structures;

using Sepulcher.XNA.VisualEffects;
using Sepulcher.XNA;

using SepulcherCommon.Enums;

namespace Sepulcher.XNA
{
    public class XnaHeroe
    {
        /// <summary>
        /// Added to xnaGame.getOutModel() once updateDieing has sunk the hero far enough.
        /// </summary>
        public int ID { get; set; }

        //model
        public Matrix heroeMatrix;
        /// <summary>
        /// Scale, offset and turn for the model type, applied first in Draw's product. It stays
        /// Identity for types without a case in setModel.
        /// </summary>
        public Matrix defaultMatrix;
        public Vector3 position;
        /// <summary>
        /// Yaw in radians, derived in updatePosition from the last movement step.
        /// </summary>
        protected float orientation;

        /// <summary>
        /// Null until setModel runs, and Draw and CalculateBoundingSphere read it without a check.
        /// </summary>
        protected Model model;
        /// <summary>
        /// Created only when the model carries SkinningData. When null, Draw uses the BasicEffect
        /// path and skips weapons.
        /// </summary>
        protected AnimationPlayer animationPlayer;
        protected SkinningData skinningData;

        public ModelType Type { get; set; }
        //another meshes
        protected List<XnaWeapon> weapons = new List<XnaWeapon>();
        /// <summary>
        /// The top of the stack is the next target. setPath pushes in list order, so a pathQueue of
        /// 3, 7, 9 is walked 9, then 7, then 3.
        /// </summary>
        public Stack<XnaTile> path = new Stack<XnaTile>();

        public GraphicsDevice graphics;
        public SpriteFont font;
             
        public List<VisualEffect> visualEffects = new List<VisualEffect>();
        /// <summary>
        /// Scratch list refilled by each updateEffects call. Finished effects are removed after the
        /// foreach, because removing from a List while enumerating it throws
        /// InvalidOperationException.
        /// </summary>
        public List<VisualEffect> outEffect = new List<VisualEffect>();
        /// <summary>
        /// Arrival tolerance per axis. The window is 0.2 wide and a step is 0.07, so an approaching
        /// coordinate cannot jump over it. Once inside, further steps keep it inside.
        /// </summary>
        private double eps = 0.1;
        IXnaGame xnaGame;
        /// <summary>
        /// While true, updateDieing lowers position.Y on every update.
        /// </summary>
        public bool dieing = false;

        /// <summary>
        /// Leaves graphics and font null and adds no name effect.
        /// </summary>
        public XnaHeroe(IXnaGame xnaGame)
        {
            this.xnaGame = xnaGame;
        }

        public XnaHeroe(IXnaGame xnaGame, GraphicsDevice graphics, string name, SpriteFont font)
        {
            this.graphics = graphics;
            this.font = font;
            this.xnaGame = xnaGame;

            // The name label becomes the first entry in visualEffects.
            var nameEffect = new NameEffect(name, font, 2.5f, graphics, this);
            visualEffects.Add(nameEffect);
        }

        /// <summary>
        /// Offset added to position for heroeMatrix and getAbsolutePosition. Only MELO differs,
        /// with Y 0 instead of 0.5.
        /// </summary>
        public Vector3 transformation(ModelType type)
        {
            switch (type)
            {
                case ModelType.MELO: return new Vector3(1.5f, 0f, 0.5f);             
                case ModelType.JAREK_MAIN: return new Vector3(1.5f, 0.5f, 0.5f);
                default: return new Vector3(1.5f, 0.5f, 0.5f);
            }
        }

        /// <summary>
        /// Also resets defaultMatrix to Identity before the per-type factors are applied.
        /// </summary>
        public void setModel(Model newModel, ModelType type)
        {
            model = newModel;
            Type = type;

            defaultMatrix = Matrix.Identity;

            switch (type)
            {
                case ModelType.REVIA:
                    // XNA multiplies row vectors, so the factors apply left to right: scale by
                    // 0.045, move down 1.2, then turn -π/2 about Y.
                    defaultMatrix *= Matrix.CreateScale(0.045f);
                    defaultMatrix *= Matrix.CreateTranslation(new Vector3(0, -1.2f, 0));
                    defaultMatrix *= Matrix.CreateFromYawPitchRoll(-MathHelper.PiOver2, 0f, 0f);
                    break;
                case ModelType.JAREK_MAIN:                  
                    defaultMatrix *= Matrix.CreateScale(0.045f);
                    defaultMatrix *= Matrix.CreateTranslation(new Vector3(0, -0.4f, 0));
                    break;
                case ModelType.BORIS_MAIN:
                    defaultMatrix *= Matrix.CreateScale(0.04f);
                    // Two spears, built with 15 and 8, are added to weapons. Draw places each
                    // weapon with a bone world transform chosen by its boneIndex.
                    weapons.Add(new XnaWeapon(15, Convertor.modelDictionary[ModelType.SPEAR]));
                    weapons.Add(new XnaWeapon(8, Convertor.modelDictionary[ModelType.SPEAR]));
                    break;
                case ModelType.MELO:
                    defaultMatrix *= Matrix.CreateScale(0.08f);
                    break;
            }

            // A model without SkinningData keeps whatever animationPlayer was there before; on a
            // new instance that is null.
            skinningData = newModel.Tag as SkinningData;
            if (skinningData != null)
            {
                animationPlayer = new AnimationPlayer(skinningData);
                playAnimation("Idle");
            }
        }

        /// <summary>
        /// Adds one more tile on top of the stack, so it becomes the next target. Run starts once a
        /// tile is already queued, so a walk of two tiles or more runs, and a missing point throws
        /// KeyNotFoundException.
        /// </summary>
        public void joinTileToPath(SepulcherCommons.Structures.Point point, Dictionary<SepulcherCommons.Structures.Point, XnaTile> xnaTileDictionary)
        {
            if (path.Count > 0) playAnimation("Run"); 
            path.Push(xnaTileDictionary[point]);
        }

        /// <summary>
        /// Drops any current route and replaces it. Run starts only for two tiles or more, and an
        /// id missing from the dictionary throws KeyNotFoundException.
        /// </summary>
        public void setPath(List<int> pathQueue, Dictionary<int, XnaTile> xnaTileDictionary)
        {
            if (pathQueue.Count > 1) playAnimation("Run");
            path.Clear();
            for (int i = 0; i < pathQueue.Count; i++)
            {
                XnaTile t = xnaTileDictionary[pathQueue.ElementAt<int>(i)];
                path.Push(t);
            }
        }

        /// <summary>
        /// Does nothing but print a message when there is no skinning data or no clip by that name.
        /// </summary>
        public void playAnimation(string animName, bool loop = true, bool freezeAfter = false)
        {
            if (skinningData == null) System.Console.WriteLine("No skinning data");
            if (skinningData != null && !skinningData.AnimationClips.ContainsKey(animName)) System.Console.WriteLine("No key");
            if (skinningData == null || !skinningData.AnimationClips.ContainsKey(animName)) return;

            Console.WriteLine("Playing " + animName);

            // Three branches: freezeAfter passes true and no follow-up clip. loop false passes
            // Idle as the follow-up clip when one exists. Every other call, including
            // playAnimation("Run") with its defaults, passes false and null.
            if(freezeAfter == true)
            {
                animationPlayer.StartClip(skinningData.AnimationClips[animName], true, null); 
            }

            else 
            {
                if(loop == false && skinningData.AnimationClips.ContainsKey("Idle"))
                {
                    animationPlayer.StartClip(skinningData.AnimationClips[animName], false, skinningData.AnimationClips["Idle"]); 
                }

                else 
                {
                    animationPlayer.StartClip(skinningData.AnimationClips[animName], false, null);
                }
            }
        }

        /// <summary>
        /// Position goes first so heroeMatrix is current. updateDieing runs last, after the
        /// translation for this frame is already built.
        /// </summary>
        public void update(GameTime gameTime)
        {
            updatePosition(); 

            if (animationPlayer != null) animationPlayer.Update(gameTime.ElapsedGameTime, true, Matrix.Identity);

            updateEffects();

            updateDieing();

        }

        public void updateDieing()
        {
            if(dieing == true)
            {
                this.position.Y -= 0.05f;
                // From Y 0, a step of 0.05 passes -2.5 after about 51 updates.
                if(this.position.Y < -2.5f)
                {
                    this.xnaGame.getOutModel().Add(this.ID);
                }
            }
        }

        /// <summary>
        /// setOwner runs before each update so an effect follows this hero. Finished effects go
        /// back to the pool and leave the list.
        /// </summary>
        public void updateEffects()
        {
            outEffect.Clear();

            foreach(VisualEffect ve in visualEffects)
            {
                ve.setOwner(this);
                ve.update();
                if (ve.Finished() == true) outEffect.Add(ve);
            }

            foreach (VisualEffect ve in outEffect)
            {
                xnaGame.getEffectPool().returnEffect(ve);
                visualEffects.Remove(ve);
                
            }
        }

        public void updatePosition()
        {
            Vector3 prevPosition = new Vector3(position.X, position.Y, position.Z);

            float speed = 0.07f;

            // With no path, heroeMatrix is rebuilt and orientation keeps its last value.
            if (path.Count == 0)
            {
                heroeMatrix = Matrix.Identity;
                heroeMatrix *= Matrix.CreateTranslation(position.X + transformation(this.Type).X, position.Y + transformation(this.Type).Y, position.Z + transformation(this.Type).Z);
                return;
            }

            // Stack enumeration starts at the top, so First is the same tile as Peek.
            XnaTile c = path.First<XnaTile>();

            // On arrival the position snaps exactly onto the tile, the tile is popped, and Idle
            // plays only after the last one.
            if(c.X + eps > position.X && position.X > c.X - eps && c.Z + eps > position.Z && position.Z > c.Z - eps)
            {
                position.X = c.X;
                position.Z = c.Z; 

                path.Pop();
                if(path.Count == 0) 
                {
                    playAnimation("Idle");
                }

            }

            else 
            {
                // Each axis steps 0.07 on its own, so a tile off on both axes is approached
                // diagonally until one axis lines up.
                if (position.X > c.X) position.X -= speed;
                if (position.X < c.X) position.X += speed;
                if (position.Z > c.Z) position.Z -= speed;
                if (position.Z < c.Z) position.Z += speed;
            }

            heroeMatrix = Matrix.Identity;
            heroeMatrix *= Matrix.CreateTranslation(position.X + transformation(this.Type).X, position.Y + transformation(this.Type).Y, position.Z + transformation(this.Type).Z);

            float x = position.X - prevPosition.X;
            float z = position.Z - prevPosition.Z;

            // z of zero is replaced to avoid dividing by zero. With x 0.07 and z 0, this gives
            // atan(7) ≈ 1.43 rad.
            if(z == 0)
            {
                z = 0.01f;
            }

            orientation =  (float)Math.Atan(x/z);

            // atan only covers half a turn. For example, x -0.07 and z -0.07 give atan(1) = π/4,
            // plus π for 5π/4.
            if(z < 0)
            {
                orientation += MathHelper.Pi;
            }

        }

        /// <summary>
        /// The same translation heroeMatrix uses, without the rotation or model matrix.
        /// </summary>
        public Vector3 getAbsolutePosition()
        {
            Vector3 v = new Vector3();
            v.X = position.X + transformation(this.Type).X;
            v.Y = position.Y + transformation(this.Type).Y;
            v.Z = position.Z + transformation(this.Type).Z;

            return v;

        }

        /// <summary>
        /// Y is fixed at 2.5, so the label height does not follow position.Y while the hero sinks.
        /// </summary>
        public Vector3 getTextPosition()
        {
            Vector3 v = getAbsolutePosition();
            v.Y = 2.5f;
            return v;

        }

        /// <summary>
        /// True while tiles remain or while any attached effect's block() returns true.
        /// </summary>
        public bool isMoving()
        {
            if(path.Count != 0)
            {
                return true;
            }

            foreach(VisualEffect ve in visualEffects)
            {
                if (ve.block() == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Merges the mesh spheres in model space. A model with no meshes throws
        /// ContentLoadException, and this runs on every Draw.
        /// </summary>
        public BoundingSphere CalculateBoundingSphere()
        {
            BoundingSphere totalBounds;

            BoundingSphere mergedBounds;
            int i = 0;

            int count = model.Meshes.Count;
            if (count == 0)
                throw new ContentLoadException("Model has no mesh");
            BoundingSphere[] boundingSpheres = new BoundingSphere[count];
            foreach (ModelMesh mesh in model.Meshes)
                boundingSpheres[i++] = mesh.BoundingSphere;
            mergedBounds = boundingSpheres[0];
            if (model.Meshes.Count > 1)
            {
                for (i = 1; i < model.Meshes.Count; i++)
                    mergedBounds = BoundingSphere.CreateMerged(mergedBounds, boundingSpheres[i]);
            }
            totalBounds = mergedBounds;

            // Center.Y is zeroed before Draw moves the sphere with the model matrix.
            totalBounds.Center.Y = 0;

            return totalBounds;
        }

        public void Draw(BoundingFrustum bf, Matrix viewMatrix, Matrix projectionMatrix)
        {
            // With row vectors, the model turns and scales by defaultMatrix first, then yaws by
            // orientation, then moves by heroeMatrix.
            var modelMatrix =
                defaultMatrix *                
                Matrix.CreateFromYawPitchRoll(orientation, 0f, 0f) *
                heroeMatrix;

            // A hero outside the frustum is skipped completely, including its weapons and effects.
            if (bf.Contains(CalculateBoundingSphere().Transform(modelMatrix)) != ContainmentType.Disjoint)
            {

                Matrix[] skinTransforms = null;

                if (animationPlayer != null)
                {
                    animationPlayer.UpdateWorldTransforms(modelMatrix);
                    animationPlayer.UpdateSkinTransforms();
                    skinTransforms = animationPlayer.GetSkinTransforms();

                    // Weapons are drawn only with an animation player, because they need its bone
                    // world transforms.
                    foreach(XnaWeapon w in weapons)
                    {
                        w.Draw(bf, viewMatrix, projectionMatrix, this.animationPlayer.GetWorldTransforms()[w.boneIndex]);
                    }
                }

                foreach (ModelMesh mesh in model.Meshes)
                {
                    if (animationPlayer != null)
                    {
                        // The world matrix reaches skinned meshes only through
                        // UpdateWorldTransforms(modelMatrix) above, so no World parameter is set
                        // here.
                        foreach (Effect effect in mesh.Effects)
                        {
                            effect.Parameters["Bones"].SetValue(skinTransforms);
                            effect.Parameters["View"].SetValue(viewMatrix);
                            effect.Parameters["Projection"].SetValue(projectionMatrix);
                            effect.Parameters["AmbientColor"].SetValue(new Vector3(0.05333332f, 0.09882354f, 0.1819608f));
                            effect.Parameters["Light2Color"].SetValue(new Vector3(1f, 0.9607844f, 0.8078432f));
                        }
                    }
                    else
                    {
                        // On this path every effect of a mesh must be a BasicEffect, or the
                        // foreach cast throws InvalidCastException.
                        foreach (BasicEffect effect in mesh.Effects)
                        {
                            effect.Projection = projectionMatrix;
                            effect.View = viewMatrix;
                            effect.World = modelMatrix;
                            effect.EnableDefaultLighting();
                        }
                    }
                    mesh.Draw();
                }

                // Effects are drawn after the meshes and only when the hero passed the frustum
                // test.
                foreach(VisualEffect v in visualEffects)
                {
                    v.setOwner(this);
                    v.draw(viewMatrix, projectionMatrix);
                }
            }

        }
    }
}
