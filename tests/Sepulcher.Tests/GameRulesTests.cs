/*
 * Checks single game rules piece by piece: how many queued commands one update applies, how the
 * effect pool hands out and takes back effects, how a billboard effect steps through its frames,
 * and how the map stores and draws tile highlights. The first test drives a full Match with its
 * fake server. The others build the piece directly on a bare TestGame's graphics device and
 * content. The last test draws to the back buffer and reads the pixels back, so its result depends
 * on what the device actually draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Sepulcher.ClientSide.Information.HeroeTypes;
using Sepulcher.XNA;
using Sepulcher.XNA.VisualEffects;
using SepulcherCommon.Enums;
using SepulcherCommon.GameCommands;
using SepulcherCommon.SystemCommands;
using Xunit;
using Point = SepulcherCommons.Structures.Point;

namespace Sepulcher.Tests
{
    public class GameRulesTests
    {
        [Fact]
        public void AnUpdateAppliesOneSystemCommandAndTheGameCommandsBehindIt()
        {
            using (Match match = new Match())
            {
                // The same list object is checked after each frame, so the test expects the screen
                // to add to it rather than replace it.
                List<Player> players = TestGame.Field<List<Player>>(match.UI, "players");
                // One update a frame: the fixed time step would catch up with several.
                match.Game.Gate.IsFixedTimeStep = false;
                // These are queued straight into the logic, behind what the Match already
                // delivered: Bob and the 25 tiles of the 5x5 room.
                match.Logic.addCommand(new PlayerInformationCommand("Ann", 8));
                match.Logic.addCommand(new PlayerInformationCommand("Cy", 9));
                match.Logic.addCommand(new NewTileCommand(1, new Point(103, 100), TileType.Rune));
                match.Logic.addCommand(new PlayerInformationCommand("Di", 10));

                // After one update only Ann is in and there are still 25 tiles. The update must
                // stop before Cy, so the tile queued after Cy has not arrived yet.
                match.Game.Frames(1);
                Assert.Equal(new[] { "Bob", "Ann" }, players.Select(p => p.Name));
                Assert.Equal(25, match.Logic.xnaMap.xnaTileDictionary.Count);

                // The second update applies Cy and the tile at (103, 100) queued behind him,
                // making 26 tiles, but stops before Di.
                match.Game.Frames(1);
                Assert.Equal(new[] { "Bob", "Ann", "Cy" }, players.Select(p => p.Name));
                Assert.Equal(26, match.Logic.xnaMap.xnaTileDictionary.Count);
            }
        }

        [Fact]
        public void ThePoolHandsOutItsEffectsUntilEmptyAndTakesBackOnlyBillboards()
        {
            using (TestGame game = new TestGame())
            {
                EffectPool pool = new EffectPool(game.Gate.Content, game.Gate.GraphicsDevice, null);
                // Distinct proves these are five separate objects, and block() must be true for
                // each one handed out.
                List<BillboardVisualEffect> bites = Enumerable.Range(0, 5).Select(i => pool.getEffect(EffectType.BITE)).ToList();
                Assert.Equal(5, bites.Distinct().Count());
                Assert.All(bites, b => Assert.True(b.block()));
                // A sixth BITE fails with InvalidOperationException, so the pool holds exactly
                // five; a type it has none of, EVENTWARNING, fails with KeyNotFoundException
                // instead.
                Assert.Throws<InvalidOperationException>(() => pool.getEffect(EffectType.BITE));
                Assert.Throws<KeyNotFoundException>(() => pool.getEffect(EffectType.EVENTWARNING));

                // One bite goes back together with a NameEffect. Only the bite becomes available
                // again: the next BITE request returns that very object, and the one after it
                // fails again.
                pool.returnEffect(bites[3]);
                pool.returnEffect(new NameEffect("Bob", game.Gate.Content.Load<SpriteFont>("Font"), 2.5f, game.Gate.GraphicsDevice, null));
                Assert.Same(bites[3], pool.getEffect(EffectType.BITE));
                Assert.Throws<InvalidOperationException>(() => pool.getEffect(EffectType.BITE));
            }
        }

        [Fact]
        public void ABillboardShowsAFrameEverySpeedUpdatesAndFinishesAfterTheLast()
        {
            using (TestGame game = new TestGame())
            {
                // Ten one-pixel textures that Assert.Same tells apart only by identity.
                Texture2D[] frames = Enumerable.Range(0, 10).Select(i => new Texture2D(game.Gate.GraphicsDevice, 1, 1)).ToArray();
                BillboardVisualEffect effect = new BillboardVisualEffect(game.Gate.GraphicsDevice, null, frames, EffectType.HEAL, null, 0, 4, 1.1f, 0.4f, false);

                // frames[time / 4] expects a new frame every 4 updates: updates 1 to 3 show frame
                // 0, update 4 shows frame 1, and update 39 shows frame 9 (39 / 4). Update 39 is
                // the only one where Finished() is true.
                for (int time = 1; time < 40; time++)
                {
                    effect.update();
                    Assert.Same(frames[time / 4], TestGame.Field<Texture2D>(effect, "texture"));
                    Assert.Equal(time == 39, effect.Finished());
                }
                // Once finished, the effect's time counter is back at 0.
                Assert.Equal(0, effect.time);

                // With endless set, another 39 updates never finish and again end with time at 0,
                // so the same cycle repeats.
                effect.endless = true;
                for (int time = 1; time < 40; time++)
                {
                    effect.update();
                    Assert.False(effect.Finished());
                }
                Assert.Equal(0, effect.time);
            }
        }

        [Fact]
        public void TheMapKeepsTheNewestHighlightOfATileAndTintsEveryHighlightedTileInItsColour()
        {
            using (TestGame game = new TestGame())
            {
                GraphicsDevice device = game.Gate.GraphicsDevice;
                XnaMap map = new XnaMap(device);
                Texture2D floor = game.Gate.Content.Load<Texture2D>("tiles/classic/classic");
                for (int x = 1; x <= 3; x++)
                    map.joinXnaTiles(new XnaTile(x, 1, floor, device, x));
                // Tile (2, 1) is highlighted red and then green, and the dictionary keeps only the
                // later colour, so a tile has one highlight at a time.
                map.JoinHighlight(new Point(2, 1), Colour.RED);
                map.JoinHighlight(new Point(2, 1), Colour.GREEN);
                map.JoinHighlight(new Point(3, 1), Colour.GREEN);
                Assert.Equal(Colour.GREEN, map.highlightDictionary[new Point(2, 1)]);

                // The camera sits above and in front of the middle of the row and looks down at
                // it, so all three tiles are on screen.
                Matrix view = Matrix.CreateLookAt(new Vector3(2.5f, 4, 5), new Vector3(2.5f, 0, 1.5f), Vector3.UnitY);
                Matrix projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, device.Viewport.AspectRatio, 1, 100);
                device.Clear(Color.Black);
                device.DepthStencilState = DepthStencilState.Default;
                map.draw(Matrix.Identity, view, projection, new BoundingFrustum(view * projection));
                // GetBackBufferData copies what map.draw put in the back buffer into this array,
                // one entry per viewport pixel.
                Color[] pixels = new Color[device.Viewport.Width * device.Viewport.Height];
                device.GetBackBufferData(pixels);
                // Projects the point (x + 0.5, 0, 1.5) to the screen with the matrices the map was
                // drawn with, then reads that pixel from the row-major array at index y * width +
                // x.
                Func<int, Color> tile = x =>
                {
                    Vector3 p = device.Viewport.Project(new Vector3(x + 0.5f, 0, 1.5f), projection, view, Matrix.Identity);
                    return pixels[(int)p.Y * device.Viewport.Width + (int)p.X];
                };

                // Tile 1 has no highlight, so its green and red must stay within 5 of each other.
                // Tiles 2 and 3, both green in the end, must show green over red by more than 60,
                // so tile 2's earlier red leaves no trace.
                Assert.InRange(tile(1).G - tile(1).R, -5, 5);
                Assert.True(tile(2).G - tile(2).R > 60, tile(2).ToString());
                Assert.True(tile(3).G - tile(3).R > 60, tile(3).ToString());
            }
        }
    }
}
