/*
 * Loads effect assets up front. For each of four effect types it loads ten animation frames into a
 * texture array and one sound, and keeps them in two dictionaries keyed by EffectType. Frame file
 * names are a base name plus a four-digit number from IntToString.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SepulcherCommon.Enums;
using Sepulcher.XNA.billboard;
using Microsoft.Xna.Framework.Audio;

namespace Sepulcher.XNA.VisualEffects
{
    class EffectFactory
    {
        private BillboardVisualEffect smite;

        /// <summary>
        /// for every effect there is array of all ocurences of this effect
        /// </summary>
        private Dictionary<EffectType, Texture2D[]> animations = new System.Collections.Generic.Dictionary<EffectType, Texture2D[]>();

        /// <summary>
        /// every effect has its sound
        /// </summary>
        private Dictionary<EffectType, SoundEffect> sounds = new Dictionary<EffectType, SoundEffect>();

        private Dictionary<EffectType, BillboardVisualEffect> dictionary =new Dictionary<EffectType, BillboardVisualEffect>();
        public EffectFactory(ContentManager content)
        {
            //bite
            animations[EffectType.IMPACT] = new Texture2D[10];
            sounds[EffectType.IMPACT] = content.Load<SoundEffect>("sounds//bite2");
            // Each type gets a fresh 10-slot array, and the loop fills slot i-1 from frame i, so
            // files numbered 0001 to 0010 land at indexes 0 to 9.
            for(int i = 1;i<=10;i++)
            {
                animations[EffectType.IMPACT][i-1] = content.Load<Texture2D>("billboards\\bite\\bite" + this.IntToString(i));
            }

            //blood
            animations[EffectType.BLOOD] = new Texture2D[10];
            sounds[EffectType.BLOOD] = content.Load<SoundEffect>("sounds//blood");
            for(int i = 1;i<=10;i++)
            {
                animations[EffectType.BLOOD][i-1] = content.Load<Texture2D>("billboards\\blood\\blood" + this.IntToString(i));
            } 

            //heal
            animations[EffectType.HEAL] = new Texture2D[10];
            sounds[EffectType.HEAL] = content.Load<SoundEffect>("sounds//heal");
            for(int i = 1;i<=10;i++)
            {
                animations[EffectType.HEAL][i-1] = content.Load<Texture2D>("billboards\\heal\\heal"+this.IntToString(i));
            }

            //smite
            animations[EffectType.SMITE] = new Texture2D[10];
            // SMITE has no sound; its entry is set to null explicitly, so the key still exists and
            // the dictionary indexer returns null instead of throwing.
            sounds[EffectType.SMITE] = null;
            for(int i = 1; i<= 10; i++)
            {
                animations[EffectType.SMITE][i-1] = content.Load<Texture2D>("billboards\\smite\\smite"+this.IntToString(i));
            }

           
        }

        public BillboardVisualEffect BiteEffect(XnaHeroe owner)
        {
            return smite;
        }

        public BillboardVisualEffect BloodEffect(XnaHeroe owner)
        {
            return smite;
        }
        public BillboardVisualEffect HealEffect(XnaHeroe owner)
        {
            return smite;
        }

        public BillboardVisualEffect SmiteEffect(XnaHeroe owner)
        {
            return smite;
        }
        /// <summary>
        /// Pads a number to four digits: 7 gives "0007", 42 gives "0042" and 123 gives "0123".
        /// Values of 10000 and above are clamped to "9999". A negative number takes the first
        /// branch, so -5 gives "000-5".
        /// </summary>
        public String IntToString(int i)
        {
            if(i<10)
            {
                return "000"+i;
            }else if(i<100)
            {
                return "00" + i;
            }
            else if (i < 1000)
            {
                return "0" + i;
            }
            else if (i < 10000)
            {
                return ""+i;
            }
            else
            {
                return "9999";
            }
        }
    }
}
