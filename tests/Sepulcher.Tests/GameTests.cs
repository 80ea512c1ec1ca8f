/*
 * Drives whole games end to end: a TestGame runs the game's screens, and a FakeServer on a
 * loopback port plays the server, sending commands and reading the game's requests. Match builds a
 * shared starting position and waits frames until the game has applied it. Tests then press keys
 * or click tiles and buttons, and wait for the result with FramesUntil. Private fields of the
 * logic and UI are read by reflection through TestGame.Field. Every test wraps its game in using,
 * so the game is disposed even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cervebar.CtuFit.XnaGuiElements.Element;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Sepulcher.ClientSide;
using Sepulcher.ClientSide.GameLogic;
using Sepulcher.ClientSide.Information;
using Sepulcher.ClientSide.SepulcherComponents;
using Sepulcher.XNA;
using Sepulcher.XNA.Enums;
using Sepulcher.XNA.VisualEffects;
using SepulcherCommon.Enums;
using SepulcherCommon.GameCommands;
using SepulcherCommon.Requests;
using SepulcherCommon.SystemCommands;
using Xunit;
using Point = SepulcherCommons.Structures.Point;

namespace Sepulcher.Tests
{
    /// <summary>
    /// A game connected to the test's own server: a 5x5 room around (100, 100), this player's
    /// hero (ID 1) on (100, 100) and a zombie (ID 2) on (102, 100).
    /// </summary>
    sealed class Match : IDisposable
    {
        /// <summary>
        /// The fake server hands out this ID in the handshake. The hero with ID 1 is sent as owned
        /// by it, and the zombie as owned by 0.
        /// </summary>
        public const int PlayerID = 7;
        public readonly TestGame Game = new TestGame();
        public readonly FakeServer Server = new FakeServer(PlayerID);
        public readonly GameLogic Logic;

        public Match()
        {
            // Server.Send waits for the fake server's handshake, so the commands below always
            // follow the PlayerCommand on the stream.
            Logic = Game.StartGame(Server.Port);
            Server.Send(new PlayerInformationCommand("Bob", PlayerID));
            // Tile IDs are x * 10 + y, which stay distinct because y only spans 98 to 102: (100,
            // 100) gets 1100 and (98, 102) gets 1082.
            for (int x = 98; x <= 102; x++)
                for (int y = 98; y <= 102; y++)
                    Server.Send(new NewTileCommand(x * 10 + y, new Point(x, y), TileType.Classic));
            // The hero is sent as a Wizard, yet the handshake test expects a Fleur, the type the
            // game sent in its InitCommand. The tests read the AttributesCommand's first value
            // back as the lives (9) and its last as the actions left.
            Server.Send(new NewModelCommand(2, "Zombie", ModelType.Zombie, new Point(102, 100), 0),
                new NewModelCommand(1, "Bob", ModelType.Wizard, new Point(100, 100), PlayerID),
                new AttributesCommand(9, 5, 5, 2),
                new HightlightCommand(new Point(100, 101), Colour.GREEN));
            // Waits only for the two models and the single highlight, which are sent after the
            // tiles and player information on the same stream.
            Game.FramesUntil(() => Logic.xnaHeroeDictionary.Count == 2 && Logic.xnaMap.highlightDictionary.Count == 1);
        }

        public XnaHeroe Heroe
        {
            get { return Logic.xnaHeroeDictionary[1]; }
        }

        /// <summary>
        /// Looked up anew on each access rather than stored.
        /// </summary>
        public GameUIScreen UI
        {
            get { return Game.Top<GameUIScreen>(); }
        }

        /// <summary>
        /// Clicks the middle of a tile where the game draws it.
        /// </summary>
        public void ClickTile(int x, int y, int button)
        {
            // Takes the tile's centre as (x + 1.5, 0, y + 0.5) and projects it with the logic's
            // own private projection and view matrices, so the click lands where the tile is drawn
            // now, wherever the camera is.
            Vector3 p = Game.Gate.GraphicsDevice.Viewport.Project(new Vector3(x + 1.5f, 0, y + 0.5f),
                TestGame.Field<Matrix>(Logic, "projectionMatrix"), TestGame.Field<Matrix>(Logic, "viewMatrix"), Matrix.Identity);
            Game.Click((int)p.X, (int)p.Y, button);
        }

        public void Dispose()
        {
            Game.Dispose();
            Server.Dispose();
        }
    }

    public class GameTests
    {
        [Fact]
        public void TheHandshakeFillsThePlayerIDAndTheCommandsBuildTheRoom()
        {
            using (Match match = new Match())
            {
                // The server received these in the InitCommand; the player ID it answered with, 7,
                // must be stored in the game information.
                Assert.Equal("Bob", match.Server.Init.Name);
                Assert.Equal("room1", match.Server.Init.RoomCode);
                Assert.Equal(ModelType.Fleur, match.Server.Init.ModelType);
                Assert.Equal(Match.PlayerID, TestGame.Field<GameInformation>(match.Logic, "gameInformation").PlayerID);

                // The 5 x 5 tiles are all present, and the hero owned by player 7 becomes the
                // actual hero.
                Assert.Equal(25, match.Logic.xnaMap.xnaTileDictionary.Count);
                Assert.Same(match.Heroe, match.Logic.actualHeroe);
                Assert.Equal(1, match.Heroe.ID);
                Assert.Equal(ModelType.Fleur, match.Heroe.Type);
                Assert.Equal(ModelType.Zombie, match.Logic.xnaHeroeDictionary[2].Type);
                // A point (x, y) becomes the position (x, 0, y), with y on the Z axis.
                Assert.Equal(new Vector3(102, 0, 100), match.Logic.xnaHeroeDictionary[2].position);
                Assert.Equal(Colour.GREEN, match.Logic.xnaMap.highlightDictionary[new Point(100, 101)]);

                // The UI lists Bob alone, shows the 9 lives from the AttributesCommand and has
                // five skill buttons.
                Assert.Equal("Bob", TestGame.Field<List<Sepulcher.ClientSide.Information.HeroeTypes.Player>>(match.UI, "players").Single().Name);
                Assert.Equal(9, TestGame.Field<HeroeAttributes>(match.UI, "actualAttributes").Lifes);
                Assert.Equal(5, TestGame.Elements(match.UI).OfType<SkillButton>().Count());
            }
        }

        [Fact]
        public void WithoutAServerTheGameSaysSoAndEscapeYesGoesBackToTheLobby()
        {
            using (TestGame game = new TestGame())
            {
                // Opening and then closing a fake server gives a loopback port that is expected to
                // have no listener, so the game's connection fails.
                FakeServer gone = new FakeServer(1);
                int port = gone.Port;
                gone.Dispose();
                GameLogic logic = game.StartGame(port);

                // The failure shows as a label among the logic screen's elements.
                Assert.Contains(TestGame.Elements(logic).OfType<Label>(), l => TestGame.Field<string>(l, "text") == "Server not connect.");
                HeroeAttributes max = TestGame.Field<GameInformation>(logic, "gameInformation").Heroe.MaxAttr;
                // Even without a server, the UI shows a life count between 1 and the hero's
                // maximum.
                Assert.InRange(TestGame.Field<HeroeAttributes>(game.Top<GameUIScreen>(), "actualAttributes").Lifes, 1, max.Lifes);
                game.Key(Keys.Escape);
                ExitGameScreen dialog = game.Top<ExitGameScreen>();
                Assert.Same(dialog, game.Screens.Last());

                game.FramesUntil(() => dialog.ScreenState == GameStateManagement.ScreenState.Active);
                game.Click(TestGame.Button(dialog, "YES"));
                // Leaving must reach the multiplayer menu and remove both game screens.
                game.FramesUntil(() => game.Screens.Any(s => s is MultiplayerMenuScreen));
                Assert.DoesNotContain(game.Screens, s => s is GameLogic || s is GameUIScreen);
            }
        }

        [Fact]
        public void AClickOnATileAsksToMoveAndTheHeroWalksThePathItIsSentIgnoringClicksOnTheWay()
        {
            using (Match match = new Match())
            {
                // Receive skips other requests, so it returns the first MoveRequest that the click
                // produced.
                match.ClickTile(101, 100, 1);
                Assert.Equal(new Point(101, 100), match.Server.Receive<MoveRequest>().Point);

                // The clear removes the green highlight that the Match put on (100, 101).
                match.Server.Send(new ClearHightlightCommand(), new MoveCommand(1, new Point(101, 101)), new MoveCommand(1, new Point(101, 100)));
                match.Game.FramesUntil(() => match.Heroe.isMoving());
                Assert.Empty(match.Logic.xnaMap.highlightDictionary);
                // While the hero walks, mouse clicks are off, so the click on (99, 99) must send
                // nothing.
                Assert.False(match.Logic.isMouseClickEnable());
                match.ClickTile(99, 99, 1);

                bool passed = false;
                int queued = 0;
                // The hero must stand on (101, 100), the second point sent, at some frame and end
                // on (101, 101), the first. The MoveCommands are therefore walked from the last
                // sent to the first.
                match.Game.FramesUntil(() =>
                {
                    passed |= match.Heroe.position.X == 101 && match.Heroe.position.Z == 100;
                    queued = Math.Max(queued, match.Heroe.path.Count);
                    return !match.Heroe.isMoving();
                });
                Assert.True(passed);
                // Both MoveCommands are queued on the hero's path at once.
                Assert.Equal(2, queued);
                Assert.Equal(new Vector3(101, 0, 101), match.Heroe.position);

                // Had the earlier click on (99, 99) sent a request, Receive would return that one
                // here instead of (98, 98).
                match.ClickTile(98, 98, 1);
                Assert.Equal(new Point(98, 98), match.Server.Receive<MoveRequest>().Point);
            }
        }

        [Fact]
        public void ASkillIsChosenAimedAndUsedAndItsEffectsShow()
        {
            using (Match match = new Match())
            {
                // Q picks skill one: the request carries no point yet, and the mouse switches to
                // aiming.
                match.Game.Key(Keys.Q);
                UseSkillRequest chosen = match.Server.Receive<UseSkillRequest>();
                Assert.Equal(SkillNumber.ONE, chosen.SkillNumber);
                Assert.Null(chosen.Point);
                Assert.Equal(MouseActionType.TARGET, match.Logic.actualMouseAction);

                match.Server.Send(new SkillHightlightCommand(ShapeType.CROSS, Colour.RED, 2),
                    new HightlightCommand(new Point(101, 100), Colour.PURPLE), new HightlightCommand(new Point(99, 99), Colour.PURPLE));
                match.ClickTile(101, 100, 1);
                // Aiming at (101, 100) must colour (102, 100), next to the aimed tile, in the
                // cross's red. The purple highlight on (99, 99) stays.
                Assert.Equal(Colour.RED, match.Logic.xnaMap.highlightDictionary[new Point(102, 100)]);
                Assert.Equal(Colour.PURPLE, match.Logic.xnaMap.highlightDictionary[new Point(99, 99)]);
                // The aimed request carries the clicked tile.
                UseSkillRequest used = match.Server.Receive<UseSkillRequest>();
                Assert.Equal(new Point(101, 100), used.Point);

                match.Server.Send(new ClearHightlightCommand(), new EffectCommand(2, EffectType.FIRE),
                    new FloatingTextCommand(2, FloatingTextType.DAMAGE, 3), new AttributesCommand(9, 5, 5, 1),
                    new PutModelOnPositionCommand(1, new Point(98, 98)));
                // PutModelOnPositionCommand is sent last, so waiting only for the hero to reach x
                // = 98 relies on the commands before it having been applied by then.
                match.Game.FramesUntil(() => match.Heroe.position.X == 98);
                List<VisualEffect> effects = match.Logic.xnaHeroeDictionary[2].visualEffects;
                Assert.Contains(effects, e => e is BillboardVisualEffect && ((BillboardVisualEffect)e).type == EffectType.FIRE);
                // The floating text is expected to read the amount followed by the type's word: 3
                // with DAMAGE gives "3 Damage".
                Assert.Contains(effects, e => e is FloatingTextEffect && ((FloatingTextEffect)e).text == "3 Damage");
                // The AttributesCommand's last value, 1, is read back as the actions left.
                Assert.Equal(1, TestGame.Field<HeroeAttributes>(match.UI, "actualAttributes").Actions);
                Assert.Equal(new Vector3(98, 0, 98), match.Heroe.position);

                // A click with button 3 while aiming must go back to moving.
                match.ClickTile(100, 100, 3);
                Assert.Equal(MouseActionType.MOVE, match.Logic.actualMouseAction);

                // ElementAt(2) is the third skill button, so the click asks for skill THREE and
                // aims again.
                match.Game.Click(TestGame.Elements(match.UI).OfType<SkillButton>().ElementAt(2));
                Assert.Equal(SkillNumber.THREE, match.Server.Receive<UseSkillRequest>().SkillNumber);
                Assert.Equal(MouseActionType.TARGET, match.Logic.actualMouseAction);
            }
        }

        [Fact]
        public void AKilledCreatureSinksThroughTheFloorAndGoes()
        {
            using (Match match = new Match())
            {
                XnaHeroe zombie = match.Logic.xnaHeroeDictionary[2];
                match.Server.Send(new KillCreatureCommand(2));
                // The killed zombie stays in the dictionary while it sinks below the floor, and is
                // removed only once it is more than 2.5 below it.
                match.Game.FramesUntil(() => zombie.position.Y < 0);
                Assert.Contains(2, match.Logic.xnaHeroeDictionary.Keys);

                match.Game.FramesUntil(() => !match.Logic.xnaHeroeDictionary.ContainsKey(2));
                Assert.True(zombie.position.Y < -2.5f);
            }
        }

        [Fact]
        public void EnterEndsTheTurnAndGoesBackToMoving()
        {
            using (Match match = new Match())
            {
                // A skill is requested first, so the test can see that Enter puts the mouse back
                // to MOVE.
                match.Logic.wantUseSkill(SkillNumber.TWO);
                match.Game.Key(Keys.Enter);

                match.Server.Receive<EndTurnRequest>();
                Assert.Equal(MouseActionType.MOVE, match.Logic.actualMouseAction);
            }
        }

        [Fact]
        public void SpaceCentresOnTheOwnHeroArrowsPanAndPageDownZoomsIn()
        {
            using (Match match = new Match())
            {
                // One update a frame: the fixed time step would catch up with several.
                match.Game.Gate.IsFixedTimeStep = false;
                match.Server.Send(new PutModelOnPositionCommand(1, new Point(99, 101)));
                match.Game.FramesUntil(() => match.Heroe.position.X == 99);
                match.Game.Key(Keys.Space);
                // After Space the camera sits 12 above the hero's absolute position and 14 further
                // along +Z; that offset is sqrt(12² + 14²) = sqrt(340) ≈ 18.4 long.
                Vector3 centred = match.Heroe.getAbsolutePosition() + new Vector3(0, 12, 14);
                Assert.Equal(centred, match.Logic.cameraPosition);

                match.Game.Key(Keys.Left);
                // One Left press is expected to move the camera 0.5 along -X.
                Assert.Equal(centred.X - 0.5f, match.Logic.cameraPosition.X);

                Vector3 lookAt = TestGame.Field<Vector3>(match.Logic, "cameraLookAt");
                for (int i = 0; i < 4; i++)
                    match.Game.Key(Keys.PageDown);
                // Four PageDown presses must bring the camera to between 1 and 0.7 × 18.4 ≈ 12.9
                // from the look-at point, still on its +Z side, with tiles still on screen.
                Assert.InRange(Vector3.Distance(match.Logic.cameraPosition, lookAt), 1, 0.7f * Vector3.Distance(centred, match.Heroe.getAbsolutePosition()));
                Assert.True(match.Logic.cameraPosition.Z > lookAt.Z);
                Assert.NotEmpty(match.Logic.xnaMap.tileOnScreen);
            }
        }

        [Fact]
        public void F8StartsTheMusicAndF8AgainStopsChoosingSongs()
        {
            using (Match match = new Match())
            {
                // musicEnable is static, so its state outlives this test's game; the second F8
                // turns it back off.
                match.Game.Key(Keys.F8);
                Assert.True(MusicPlayer.musicEnable);
                match.Game.Frames(1);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);

                match.Game.Key(Keys.F8);
                Assert.False(MusicPlayer.musicEnable);
                // The test stops the song itself. The two frames then show that the game starts no
                // new song while music is off.
                MediaPlayer.Stop();
                match.Game.Frames(2);
                Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
            }
        }

        [Fact]
        public void APingGoesToTheServerEvery600Updates()
        {
            using (Match match = new Match())
            {
                // With the fixed time step off, there is one update per frame, so 600 frames are
                // 600 updates.
                match.Game.Gate.IsFixedTimeStep = false;
                match.Game.Frames(600);

                // Receive skips other requests and throws if nothing arrives for five seconds.
                match.Server.Receive<Ping>();
            }
        }

        [Fact]
        public void EscapeOpensTheExitDialogOverTheFrozenGameNoResumesAndYesLeavesForTheLobby()
        {
            using (Match match = new Match())
            {
                match.Game.Key(Keys.Escape);
                ExitGameScreen dialog = match.Game.Top<ExitGameScreen>();
                // The kill is sent while the dialog is open. Once the dialog is Active, the zombie
                // is still not dying, so the game applies no commands while the dialog is up.
                match.Server.Send(new KillCreatureCommand(2));
                match.Game.FramesUntil(() => dialog.ScreenState == GameStateManagement.ScreenState.Active);
                Assert.False(match.Logic.xnaHeroeDictionary[2].dieing);

                // NO closes the dialog, and the held-back kill is then applied.
                match.Game.Click(TestGame.Button(dialog, "NO"));
                Assert.DoesNotContain(dialog, match.Game.Screens);
                match.Game.FramesUntil(() => match.Logic.xnaHeroeDictionary[2].dieing);

                match.Game.Key(Keys.Escape);
                dialog = match.Game.Top<ExitGameScreen>();
                match.Game.FramesUntil(() => dialog.ScreenState == GameStateManagement.ScreenState.Active);
                match.Game.Click(TestGame.Button(dialog, "YES"));
                match.Game.FramesUntil(() => match.Game.Screens.Any(s => s is MultiplayerMenuScreen));
                Assert.DoesNotContain(match.Game.Screens, s => s is GameLogic || s is GameUIScreen);
                // Leaving for the lobby also closes the game's end of the connection.
                Assert.True(match.Server.Closed());
            }
        }
    }
}
