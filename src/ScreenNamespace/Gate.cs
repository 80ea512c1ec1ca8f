/*
 * Game class that wires the screen system together. The constructor registers a ScreenFactory as
 * the IScreenFactory service, adds the ScreenManager and a music player as components, and queues
 * the first screens. Initialize tries to switch to 1280x960 full screen before base
 * initialization, and Draw clears to black before the components draw. Objects that run threads
 * can register here so they are stopped when the game exits.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using GameStateManagement;
using Microsoft.Xna.Framework.Media;
using Sepulcher.BussinesTier;
using Sepulcher.ClientSide;

namespace ScreenNamespace
{
    public class Gate : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        ScreenFactory screenFactory;
        /// <summary>
        /// Filled by registerToClose and walked in OnExiting; entries are only added, never
        /// removed.
        /// </summary>
        List<IStopable> threadsRegistered = new List<IStopable>();

        public Gate()
        {
            Content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);
            screenFactory = new ScreenFactory();

            // Registered as a service, so code that holds the Game can look up the factory by the
            // IScreenFactory interface.
            Services.AddService(typeof(IScreenFactory), screenFactory);
            screenManager = new ScreenManager(this, graphics);
            Components.Add(screenManager);
            Components.Add(new Sepulcher.XNA.MusicPlayer(this));
            IsMouseVisible = true;

            AddInitialScreens();

            this.Window.Title = "Sepulcher";
        }
        //instance of main background and main menu screen
        private void AddInitialScreens()
        {
            //Activate the first screens.
            BackgroundScreen bg = new BackgroundScreen();
            // The background is added before the menu, so it sits beneath the menu in the
            // manager's screen list. The menu also receives it as a constructor argument.
            screenManager.AddScreen(bg, null);
            MainMenuScreen mms = new MainMenuScreen(bg);
            screenManager.AddScreen(mms, null);            
        }

        #region screen resolution setting


        private bool InitGraphicsMode(int iWidth, int iHeight, bool bFullScreen)
        {
            // Windowed mode accepts any size that fits within the desktop's current display mode.
            // Full screen needs an exact width and height match among the adapter's supported
            // modes. When neither holds, nothing is changed and false is returned.
            if (!bFullScreen)
            {
                if ((iWidth <= GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width) && (iHeight <= GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height))
                {
                    graphics.PreferredBackBufferWidth = iWidth;
                    graphics.PreferredBackBufferHeight = iHeight;
                    graphics.IsFullScreen = bFullScreen;
                    graphics.ApplyChanges();
                    return (true);
                }
            }
            else
            {
                foreach (DisplayMode dm in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes)
                {
                    // For example, a request for 1280x960 on an adapter that lists only 1280x1024
                    // and 1920x1080 finds no match, so the loop ends and the method returns false.
                    if (((dm.Width == iWidth) && (dm.Height == iHeight)))
                    {
                        graphics.PreferredBackBufferWidth = iWidth;
                        graphics.PreferredBackBufferHeight = iHeight;
                        graphics.IsFullScreen = bFullScreen;
                        graphics.ApplyChanges();
                        return (true);
                    }
                }
            }
            return false;
        }

        protected override void Initialize()
        {
            // The result is ignored, so if 1280x960 full screen is not supported, the graphics
            // manager keeps its default back buffer settings.
            this.InitGraphicsMode(1280, 960, true);
            base.Initialize();
        }
        #endregion


        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);
            //The real drawing happens inside screen manager component.
            base.Draw(gameTime);
        }

        /// <summary>
        /// registers thread for stopping in exiting
        /// </summary>
        /// <param name="thread"></param>
        public void registerToClose(IStopable thread)
        {
            this.threadsRegistered.Add(thread);
        }

        /// <summary>
        /// game is exiting, we are about to close everything:
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            // Threads are stopped in registration order before base.OnExiting continues the
            // shutdown.
            foreach (IStopable thread in this.threadsRegistered)
            {
                thread.stopThread();
            }
            base.OnExiting(sender, args);
        }
    }
}
