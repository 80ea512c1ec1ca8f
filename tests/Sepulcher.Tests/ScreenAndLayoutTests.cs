using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Xunit;

namespace Sepulcher.Tests
{
    public class ScreenAndLayoutTests
    {
        class Probe : GameScreen
        {
            public bool OtherHasFocus, Covered;

            public Probe(bool popup)
            {
                IsPopup = popup;
            }

            public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
            {
                OtherHasFocus = otherScreenHasFocus;
                Covered = coveredByOtherScreen;
                base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            }
        }

        [Fact]
        public void TheTopScreenHasTheFocusAndOnlyAScreenThatIsNoPopupCoversTheOnesBeneath()
        {
            using (TestGame game = new TestGame())
            {
                Probe bottom = new Probe(false), middle = new Probe(false), popup = new Probe(true);
                game.Manager.AddScreen(bottom, null);
                game.Manager.AddScreen(middle, null);
                game.Manager.AddScreen(popup, null);
                game.Frames(2);

                Assert.False(popup.OtherHasFocus);
                Assert.False(popup.Covered);
                Assert.True(middle.OtherHasFocus);
                Assert.False(middle.Covered);
                Assert.True(bottom.Covered);
                Assert.Equal(ScreenState.Hidden, bottom.ScreenState);

                popup.ExitScreen();
                game.Frames(1);
                Assert.DoesNotContain(popup, game.Screens);
                game.Frames(1);
                Assert.False(middle.OtherHasFocus);
            }
        }

        [Fact]
        public void AVerticalPanelIsAsBigAsItsStackAndCentresItsElements()
        {
            Panel panel = new Panel();
            panel.Layout = new VerticalLayout(10, VerticalLayout.Align.CENTER);
            Button wide = new Button(200, 70), narrow = new Button(100, 30);
            panel.AddElement(wide);
            panel.AddElement(narrow);
            panel.Move(300, 40);

            Assert.Equal(200, panel.Width);
            Assert.Equal(110, panel.Height);
            Assert.Equal(300, wide.PositionX);
            Assert.Equal(350, narrow.PositionX);
            Assert.Equal(120, narrow.PositionY);
        }

        [Fact]
        public void ARowCentresItsElementsDownItAndMiddleCentresTheStackInAFixedPanel()
        {
            Panel row = new Panel();
            Button tall = new Button(50, 60), low = new Button(30, 20);
            row.AddElement(tall);
            row.AddElement(low);
            Panel dialog = new Panel(400, 200);
            dialog.Layout = new VerticalLayout(10, VerticalLayout.Align.Middle);
            dialog.AddElement(row);
            dialog.Move(100, 100);

            Assert.Equal(90, row.Width);
            Assert.Equal(400, dialog.Width);
            Assert.Equal(100 + (400 - 90) / 2, tall.PositionX);
            Assert.Equal(170, tall.PositionY);
            Assert.Equal(190, low.PositionY);
            Assert.Equal(tall.PositionX + 60, low.PositionX);
        }
    }
}
