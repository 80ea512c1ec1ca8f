/*
 * Loads the sounds and billboard frame textures for each EffectType once, then builds a fixed
 * number of BillboardVisualEffect instances per type and keeps them in queues. Callers take an
 * instance with getEffect and give it back with returnEffect, which XnaHeroe does when an effect
 * reports Finished, so instances are reused instead of rebuilt. Every instance of a type shares
 * that type's texture array and sound. The three sound-only types (EVENTWARNING, VICTORY, PAIN)
 * are only reachable through play.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SepulcherCommon.Enums;
using System.Collections.Generic;

namespace Sepulcher.XNA.VisualEffects
{
    public class EffectPool
    {
        /// <summary>
        /// One frame array per effect type, loaded once and shared by every pooled instance of that
        /// type.
        /// </summary>
        private Dictionary<EffectType, Texture2D[]> animations = new Dictionary<EffectType, Texture2D[]>();
        /// <summary>
        /// Holds null for SMITE, SLOW and BUFF. EVENTWARNING, VICTORY and PAIN have an entry here
        /// but none in animations or pool.
        /// </summary>
        private Dictionary<EffectType, SoundEffect> sounds = new Dictionary<EffectType, SoundEffect>();
        private Dictionary<EffectType, BillboardVisualEffect> dictionary = new Dictionary<EffectType, BillboardVisualEffect>();
        /// <summary>
        /// Instances are created only in the constructor, so the counts there limit how many
        /// effects of each type can be out at once.
        /// </summary>
        private Dictionary<EffectType, Queue<BillboardVisualEffect>> pool = new Dictionary<EffectType, Queue<BillboardVisualEffect>>();

        /// <summary>
        /// Each pooled type follows the same steps: create the frame array, load the sound, load
        /// frames 1 to N by name, then enqueue the instances. The array and sound must be stored
        /// before the enqueue loop reads them.
        /// </summary>
        public EffectPool(ContentManager content, GraphicsDevice graphicsDevice, IXnaGame xnaGame)
        {
            sounds[EffectType.EVENTWARNING] = content.Load<SoundEffect>("sounds//event");
            sounds[EffectType.VICTORY] = content.Load<SoundEffect>("sounds//NOCUBEqueen");
            sounds[EffectType.PAIN] = content.Load<SoundEffect>("sounds//pain");

            animations[EffectType.BITE] = new Texture2D[10];
            sounds[EffectType.BITE] = content.Load<SoundEffect>("sounds//bite2");                   
            for(int i=1;i<=10;i++)
            {                  
                // i runs from 1 to 10, so the names run from bite0001 to bite0010, while the array
                // index i-1 runs from 0 to 9.
                animations[EffectType.BITE][i-1] = content.Load<Texture2D>("billboards\\bite\\bite" + IntToString(i));
            }
            pool[EffectType.BITE] = new Queue<BillboardVisualEffect>();
            for (int i = 0; i < 5; i++)
            {
                // BITE is the only type built with the last argument true; its pool holds 5
                // instances.
                pool[EffectType.BITE].Enqueue(new BillboardVisualEffect(graphicsDevice, xnaGame, animations[EffectType.BITE], EffectType.BITE, sounds[EffectType.BITE], 10, 4, 1.1f, 0.4f, true));
            }


            animations[EffectType.BLOOD] = new Texture2D[10];
            sounds[EffectType.BLOOD] = content.Load<SoundEffect>("sounds//blood");
            for (int i = 1; i <= 10; i++)
            {
                animations[EffectType.BLOOD][i-1] = content.Load<Texture2D>("billboards\\blood\\blood" + IntToString(i));
            }
            pool[EffectType.BLOOD] = new Queue<BillboardVisualEffect>();
            for (int i = 0; i < 20; i++)
            {
                pool[EffectType.BLOOD].Enqueue(new BillboardVisualEffect(graphicsDevice, xnaGame, animations[EffectType.BLOOD], EffectType.BLOOD, sounds[EffectType.BLOOD], 10, 4, 1.1f, 0.4f, false));
            }

            animations[EffectType.HEAL] = new Texture2D[10];
            sounds[EffectType.HEAL] = content.Load<SoundEffect>("sounds//heal");
            for (int i = 1; i <= 10; i++)
            {
                animations[EffectType.HEAL][i - 1] = content.Load<Texture2D>("billboards\\heal\\heal" + IntToString(i));
            }
            pool[EffectType.HEAL] = new Queue<BillboardVisualEffect>();
            for (int i = 0; i < 5; i++)
            {
                pool[EffectType.HEAL].Enqueue(new BillboardVisualEffect(graphicsDevice, xnaGame, animations[EffectType.HEAL], EffectType.HEAL, sounds[EffectType.HEAL], 10, 4, 1.1f, 0.4f, false));
            }

            animations[EffectType.SMITE] = new Texture2D[10];
            // No sound is loaded for SMITE, so its instances are built with null.
            sounds[EffectType.SMITE] = null;
            for(int i = 1; i <= 10; i++)
            {
                animations[EffectType.SMITE][i - 1] = content.Load<Texture2D>("billboards\\smite\\smite" + IntToString(i));
            }
            pool[EffectType.SMITE] = new Queue<BillboardVisualEffect>();
            for (int i = 0; i < 15; i++)
            {
                pool[EffectType.SMITE].Enqueue(new BillboardVisualEffect(graphicsDevice, xnaGame, animations[EffectType.SMITE], EffectType.SMITE, sounds[EffectType.SMITE], 10, 4, 1.1f, 0.4f, false));
            }

            animations[EffectType.SLASH] = new Texture2D[10];
            sounds[EffectType.SLASH] = content.Load<SoundEffect>("sounds//slash");
            for (int i = 1; i <= 10; i++)
            {
                animations[EffectType.SLASH][i-1] = content.Load<Texture2D>("billboards\\slash\\slash" + IntToString(i));
            }
            pool[EffectType.SLASH] = new Queue<BillboardVisualEffect>();
            for (int i = 0; i < 15; i++)
            {
                pool[EffectType.SLASH].Enqueue(new BillboardVisualEffect(graphicsDevice, xnaGame, animations[EffectType.SLASH], EffectType.SLASH, sounds[EffectType.SLASH], 10, 4, 1.1f, 0.4f, false));
            }


            animations[EffectType.FIRE] = new Texture2D[10];
            sounds[EffectType.FIRE] = content.Load<SoundEffect>("sounds//fire");
            for (int i = 1; i <= 10; i++)
            {
                animations[EffectType.FIRE][i-1] = content.Load<Texture2D>("billboards\\fire\\fire" + IntToString(i));
            }
            pool[EffectType.FIRE] = new Queue<BillboardVisualEffect>();
            for (int i = 0; i < 20; i++)
            {
                pool[EffectType.FIRE].Enqueue(new BillboardVisualEffect(graphicsDevice, xnaGame, animations[EffectType.FIRE], EffectType.FIRE, sounds[EffectType.FIRE], 10, 4, 1.1f, 0.4f, false));
            }

            animations[EffectType.LIGHTING_BOLT] = new Texture2D[10];
            // LIGHTING_BOLT takes its sound and frames from the TELEPORT assets.
            sounds[EffectType.LIGHTING_BOLT] = content.Load<SoundEffect>("sounds//TELEPORT");
            for (int i = 1; i <= 10; i++)
            {
                animations[EffectType.LIGHTING_BOLT][i - 1] = content.Load<Texture2D>("billboards\\TELEPORT\\TELEPORT" + IntToString(i));
            }
            pool[EffectType.LIGHTING_BOLT] = new Queue<BillboardVisualEffect>();
            for (int i = 0; i < 20; i++)
            {
                pool[EffectType.LIGHTING_BOLT].Enqueue(new BillboardVisualEffect(graphicsDevice, xnaGame, animations[EffectType.LIGHTING_BOLT], EffectType.LIGHTING_BOLT, sounds[EffectType.LIGHTING_BOLT], 10, 4, 1.1f, 0.4f, false));
            }

            // SLOW and BUFF have 20 frames. The first number passed to each instance is 20 here,
            // and in every type it equals the frame count.
            animations[EffectType.SLOW] = new Texture2D[20];
            sounds[EffectType.SLOW] = null;
            for (int i = 1; i <= 20; i++)
            {
                animations[EffectType.SLOW][i-1] = content.Load<Texture2D>("billboards\\slow\\slow" + IntToString(i));
            }
            pool[EffectType.SLOW] = new Queue<BillboardVisualEffect>();
            for (int i = 0; i < 20; i++)
            {
                pool[EffectType.SLOW].Enqueue(new BillboardVisualEffect(graphicsDevice, xnaGame, animations[EffectType.SLOW], EffectType.SLOW, sounds[EffectType.SLOW], 20, 4, 1.1f, 0.4f, false));
            }

            animations[EffectType.BUFF] = new Texture2D[20];
            sounds[EffectType.BUFF] = null;
            for (int i = 1; i <= 20; i++)
            {
                animations[EffectType.BUFF][i - 1] = content.Load<Texture2D>("billboards\\buff\\protected" + IntToString(i));
            }
            pool[EffectType.BUFF] = new Queue<BillboardVisualEffect>();
            for (int i = 0; i < 20; i++)
            {
                pool[EffectType.BUFF].Enqueue(new BillboardVisualEffect(graphicsDevice, xnaGame, animations[EffectType.BUFF], EffectType.BUFF, sounds[EffectType.BUFF], 20, 4, 1.1f, 0.4f, false));
            }
        }

        /// <summary>
        /// Hands out the next queued instance. Dequeue throws InvalidOperationException once every
        /// instance of the type is out, and a type with no pool, such as PAIN, throws
        /// KeyNotFoundException.
        /// </summary>
        public BillboardVisualEffect getEffect(EffectType type)
        {
            return pool[type].Dequeue();
        }

        /// <summary>
        /// Puts a billboard back into the queue named by its own type field, making it available to
        /// getEffect again. Any other VisualEffect kind is ignored, so callers can pass every
        /// finished effect without checking.
        /// </summary>
        public void returnEffect(VisualEffect effect)
        {
            if(effect is BillboardVisualEffect)
            {
                BillboardVisualEffect e = (BillboardVisualEffect)effect;
               
                pool[e.type].Enqueue(e);
            }
        }

        /// <summary>
        /// Pads to four digits to match the frame file names: 7 gives 0007, 42 gives 0042 and 123
        /// gives 0123. Any value of 10000 or above collapses to 9999.
        /// </summary>
        public string IntToString(int i)
        {
            if (i < 10) return "000" + i;
            if (i < 100) return "00" + i;
            if (i < 1000) return "0" + i;
            if (i < 10000) return "" + i;
            else return "9999";
        }

        /// <summary>
        /// A type with no entry throws KeyNotFoundException. SMITE, SLOW and BUFF are stored as
        /// null.
        /// </summary>
        internal void play(EffectType effectType)
        {
            sounds[effectType].Play();
        }
    }
}
