using Sepulcher.XNA.billboard;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using SepulcherCommon.Enums;
using System;

namespace Sepulcher.XNA.VisualEffects
{
    /// <summary>
    /// Animated camera-facing quad that follows its owner and steps through textureArray.
    /// </summary>
    public class BillboardVisualEffect : Billboard, VisualEffect
    {
        /// <summary>
        /// Contains all the sound effect information
        /// Contains all texture the references
        /// </summary>
        public XnaHeroe owner;
        public int frameCount;
        public int speed;
        public Texture2D[] textureArray;
        public int time;
        public SoundEffect sound;
        public int soundDelay;
        public EffectType type;
        public bool endless;
        public bool blocking;

        IXnaGame xnaGame;
        Vector3 pos;
        /// <summary>
        /// Offset from the owner's position; its Y is replaced by the fixed height 1.5.
        /// </summary>
        Vector3 offset = new Vector3(1.2f, 0.0f, 0.4f);
        Vector3 cameraPosition = new Vector3(0, 0, 0);

        public BillboardVisualEffect(GraphicsDevice graphicsDevice, IXnaGame xnaGame, Texture2D[] textures, EffectType type, SoundEffect sound, int soundDelay, int speed, float scaleX, float scaleY, bool block):
            base(graphicsDevice, scaleX, scaleY)
        {
            this.xnaGame = xnaGame;
            // The frame count is fixed from the array length at construction.
            this.frameCount = textures.Length;
            this.speed = speed;
            this.type = type;
            this.textureArray = textures;
            this.sound = sound;
            this.soundDelay = soundDelay;
            this.blocking = block;
        }

        public void draw(Matrix viewMatrix, Matrix projectionMatrix)
        {
            // Depth testing is off so the effect is drawn over characters; it is set back to
            // Default at the end.
            graphics.DepthStencilState = DepthStencilState.None;
            // this is the effect wich we will use to draw the billboard      
            basicEffect.View = viewMatrix;
            basicEffect.Projection = projectionMatrix;

            // lets create the matrix to rotate any rendering
            // toward the camera, placed at the heroe that bears the effect
            cameraPosition.X = xnaGame.getCameraPositionX();
            cameraPosition.Z = xnaGame.getCameraPositionZ();
            cameraPosition.Y = 0.0f;

            //*** position has to be updated each cycle because the heroe might have moved and then we will place effect into the middle of nowhere
            pos = owner.position + offset;
            pos.Y = 1.5f;

            basicEffect.World = Matrix.CreateBillboard(pos, cameraPosition, Vector3.Up, null);

            basicEffect.TextureEnabled = true;
            // The basicEffect is now a parameter in the Effect Technique
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                // bind the texture
                basicEffect.Texture = texture;
                pass.Apply();

                CreateVertexBuffer();
                graphics.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

            }
            graphics.DepthStencilState = DepthStencilState.Default;
        }
        public virtual void update()
        {
            time++;
            // Frame index is time / speed: with speed 3 and 10 frames each frame lasts 3 updates.
            // speed must be above zero, and Finished must run after each update so time is reset
            // at speed * count - 1, or the index passes the last frame.
            this.texture = this.textureArray[time/speed];
            // Plays once per cycle. time is 1 or more here, so a soundDelay of 0 never plays.
            if(time == this.soundDelay && this.sound!= null)
            {
                this.sound.Play();
            }
        }
        public virtual Boolean Finished()
        {
            // Resets time every cycle. Endless effects loop from the first frame; the others
            // report finished once.
            if (time == (speed * this.frameCount) - 1)
            {
                time = 0;
                if(this.endless)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        public Boolean block()
        {
            return this.blocking;
        }


        public void setOwner(XnaHeroe heroe)
        {
            this.owner = heroe;
        }
    }
}
