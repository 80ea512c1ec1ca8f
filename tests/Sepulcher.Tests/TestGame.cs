using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Cervebar.CtuFit.XnaGuiElements.Render;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using ScreenNamespace;
using Sepulcher.ClientSide;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sepulcher.Tests
{
    /// <summary>
    /// Runs the real game frame by frame (under Xvfb) and reaches into its screens.
    /// </summary>
    sealed class TestGame : IDisposable
    {
        public readonly Gate Gate = new Gate();

        private readonly object platform;
        private readonly MethodInfo pumpEvents;

        /// <summary>
        /// RunOneFrame neither shows the window nor reads SDL's events, as Game.Run does: the
        /// test does both, so that the pointer and the keys reach the game.
        /// </summary>
        public TestGame()
        {
            platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Gate);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.Instance | BindingFlags.NonPublic);
            Type sdlWindow = typeof(Keyboard).Assembly.GetType("Sdl+Window");
            Delegate show = (Delegate)sdlWindow.GetField("Show", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
            show.DynamicInvoke(Gate.Window.Handle);
            Frames(3);
        }

        public ScreenManager Manager
        {
            get { return Gate.Components.OfType<ScreenManager>().Single(); }
        }

        public GameScreen[] Screens
        {
            get { return Manager.GetScreens(); }
        }

        public T Top<T>() where T : GameScreen
        {
            return (T)Screens.Last(s => s is T);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                pumpEvents.Invoke(platform, null);
                Gate.RunOneFrame();
            }
        }

        /// <summary>
        /// Runs frames until the condition holds, for at most five seconds of game time.
        /// </summary>
        public void FramesUntil(Func<bool> condition)
        {
            for (int i = 0; i < 300 && !condition(); i++)
            {
                Frames(1);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// Presses and releases a key, a frame each, through the keyboard state that MonoGame
        /// reads.
        /// </summary>
        public void Key(Keys key)
        {
            List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            keys.Add(key);
            Frames(1);
            keys.Remove(key);
            Frames(1);
        }

        /// <summary>
        /// Moves the X pointer to the middle of the element and clicks the left button there
        /// (xdotool, on the Xvfb display).
        /// </summary>
        public void Click(AbstractElement element)
        {
            Click(element.PositionX + element.Width / 2, element.PositionY + element.Height / 2, 1);
        }

        public void Click(int x, int y, int button)
        {
            Microsoft.Xna.Framework.Rectangle window = Gate.Window.ClientBounds;
            // From outside the window, then a second step inside it: the window takes the pointer
            // from a motion within it. Each step waits until the game's mouse state shows it.
            Xdotool("mousemove 0 0");
            Frames(1);
            Xdotool("mousemove " + (window.X + x - 1) + " " + (window.Y + y));
            Frames(1);
            Xdotool("mousemove_relative 1 0");
            FramesUntil(() => Mouse.GetState().Position == new Microsoft.Xna.Framework.Point(x, y));
            Xdotool("mousedown " + button);
            FramesUntil(() => Pressed(button));
            Xdotool("mouseup " + button);
            FramesUntil(() => !Pressed(button));
            Frames(1);
        }

        private static bool Pressed(int button)
        {
            MouseState mouse = Mouse.GetState();
            return (button == 1 ? mouse.LeftButton : mouse.RightButton) == ButtonState.Pressed;
        }

        private static void Xdotool(string arguments)
        {
            using (Process process = Process.Start("xdotool", arguments))
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Opens the lobby from the main menu, with the server IP setting pointed at this machine.
        /// </summary>
        public MultiplayerMenuScreen OpenLobby()
        {
            Environment.SetEnvironmentVariable("SEPULCHER_SERVER_IP", "127.0.0.1");
            Click(Button(Screens[1], "Multiplayer"));
            FramesUntil(() => Screens.Any(s => s is MultiplayerMenuScreen && s.ScreenState == ScreenState.Active));
            return Top<MultiplayerMenuScreen>();
        }

        /// <summary>
        /// Starts a game against the fake server the way the lobby does: the game logic and its
        /// bar through the loading screen.
        /// </summary>
        public Sepulcher.ClientSide.GameLogic.GameLogic StartGame(int port)
        {
            Sepulcher.ClientSide.Information.GameInformation information = new Sepulcher.ClientSide.Information.GameInformation
            {
                Port = port,
                ServerIP = "127.0.0.1",
                RoomCode = "room1",
                NumberOfPlayer = 1,
                Heroe = Sepulcher.ClientSide.Information.HeroeTypes.Heroe.GetHeroe(SepulcherCommon.Enums.ModelType.Wizard),
                Player = new Sepulcher.ClientSide.Information.HeroeTypes.Player("Bob")
            };
            GameUIScreen ui = new GameUIScreen(information);
            Sepulcher.ClientSide.GameLogic.GameLogic logic = new Sepulcher.ClientSide.GameLogic.GameLogic(ui, information);
            LoadingScreen.Load(Manager, true, null, logic, ui);
            FramesUntil(() => Screens.Contains(ui) && ui.ScreenState == ScreenState.Active);
            return logic;
        }

        public void Dispose()
        {
            Gate.Dispose();
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Every element of a screen's renderer, panels and menus opened up.
        /// </summary>
        public static List<AbstractElement> Elements(GameScreen screen)
        {
            List<AbstractElement> all = new List<AbstractElement>();
            Open(Field<List<AbstractElement>>(Field<Renderer>(screen, "renderer"), "elements"), all);
            return all;
        }

        public static List<AbstractElement> Elements(Panel panel)
        {
            List<AbstractElement> all = new List<AbstractElement>();
            Open(new[] { panel }, all);
            return all;
        }

        private static void Open(IEnumerable<AbstractElement> elements, List<AbstractElement> all)
        {
            foreach (AbstractElement e in elements)
            {
                all.Add(e);
                if (e is Panel)
                    Open(Field<List<AbstractElement>>(e, "elements"), all);
                if (e is Cervebar.CtuFit.XnaGuiElements.Elements.Menu.Menu)
                    Open(Field<List<AbstractButton>>(e, "buttons"), all);
            }
        }

        /// <summary>
        /// The button that shows the text.
        /// </summary>
        public static Button Button(GameScreen screen, string text)
        {
            return Elements(screen).OfType<Button>().Single(b => Field<string>(b, "text") == text);
        }
    }
}
