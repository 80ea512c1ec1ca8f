/*
 * Plays a random track from a fixed list of five songs whenever nothing is playing and music is
 * turned on.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;


namespace Sepulcher.XNA
{
    class MusicPlayer : DrawableGameComponent
    {
        /// <summary>
        /// The switch is static, so one setting applies to every instance.
        /// </summary>
        public static bool musicEnable = false;
        List<Song> musicList = new List<Song>();
        Random random = new Random();
                
        public MusicPlayer(Game gameArg) : base(gameArg)
        {
            
        }

        protected override void LoadContent()
        {
            musicList.Add(Game.Content.Load<Song>("music\\Serpentine Trek")); 
            musicList.Add(Game.Content.Load<Song>("music\\Constancy Part Two"));
            musicList.Add(Game.Content.Load<Song>("music\\Impending Boom"));    
            musicList.Add(Game.Content.Load<Song>("music\\Tectonic"));
            musicList.Add(Game.Content.Load<Song>("music\\Vortex"));
            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            // This check runs every frame, so a new track starts as soon as the last one ends or
            // music is turned on.
            if (MediaPlayer.State != MediaState.Playing && musicEnable)
            {
                // The upper bound is exclusive, so with five songs the index falls in 0..4.
                MediaPlayer.Play(musicList[random.Next(0, musicList.Count)]);
            }
            base.Draw(gameTime);
        }
    }
}
