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
                List<Player> players = TestGame.Field<List<Player>>(match.UI, "players");
                // One update a frame: the fixed time step would catch up with several.
                match.Game.Gate.IsFixedTimeStep = false;
                match.Logic.addCommand(new PlayerInformationCommand("Ann", 8));
                match.Logic.addCommand(new PlayerInformationCommand("Cy", 9));
                match.Logic.addCommand(new NewTileCommand(1, new Point(103, 100), TileType.Rune));
                match.Logic.addCommand(new PlayerInformationCommand("Di", 10));

                match.Game.Frames(1);
                Assert.Equal(new[] { "Bob", "Ann" }, players.Select(p => p.Name));
                Assert.Equal(25, match.Logic.xnaMap.xnaTileDictionary.Count);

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
                List<BillboardVisualEffect> bites = Enumerable.Range(0, 5).Select(i => pool.getEffect(EffectType.BITE)).ToList();
                Assert.Equal(5, bites.Distinct().Count());
                Assert.All(bites, b => Assert.True(b.block()));
                Assert.Throws<InvalidOperationException>(() => pool.getEffect(EffectType.BITE));
                Assert.Throws<KeyNotFoundException>(() => pool.getEffect(EffectType.EVENTWARNING));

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
                Texture2D[] frames = Enumerable.Range(0, 10).Select(i => new Texture2D(game.Gate.GraphicsDevice, 1, 1)).ToArray();
                BillboardVisualEffect effect = new BillboardVisualEffect(game.Gate.GraphicsDevice, null, frames, EffectType.HEAL, null, 0, 4, 1.1f, 0.4f, false);

                for (int time = 1; time < 40; time++)
                {
                    effect.update();
                    Assert.Same(frames[time / 4], TestGame.Field<Texture2D>(effect, "texture"));
                    Assert.Equal(time == 39, effect.Finished());
                }
                Assert.Equal(0, effect.time);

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
        public void TheMapKeepsTheNewestHighlightOfATileAndTintsItInItsColour()
        {
            using (TestGame game = new TestGame())
            {
                XnaMap map = new XnaMap(game.Gate.GraphicsDevice);
                map.JoinHihtlight(new Point(1, 1), Colour.GREEN);
                map.JoinHihtlight(new Point(1, 1), Colour.RED);
                map.JoinHihtlight(new Point(2, 1), Colour.BLUE);

                Assert.Equal(Colour.RED, map.highlightDictionary[new Point(1, 1)]);
                Assert.Equal(new Vector3(1f, 0.25f, 0.25f), map.getColourVector(Colour.RED));
                Assert.Equal(new Vector3(0.1176f, 0.565f, 1f), map.getColourVector(Colour.BLUE));
                Assert.Equal(new Vector3(0.25f, 1f, 0.25f), map.getColourVector(Colour.GREEN));
                map.clearHightline();
                Assert.Empty(map.highlightDictionary);
            }
        }
    }
}
