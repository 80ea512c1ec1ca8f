/*
 * Shows a popup that asks whether to exit the game, with NO and YES buttons. The constructor
 * disables the screens it is given; NO re-enables them and closes the popup, while YES runs the
 * supplied action or, when that is null, exits those screens and loads the multiplayer menu.
 * Activate builds the panel, label and buttons, centres them on the viewport over a larger
 * background icon, and hands both to the renderer.
 */
using System;
using Cervebar.CtuFit.XnaGuiElements;
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts;
using Cervebar.CtuFit.XnaGuiElements.Render;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Sepulcher.ClientSide {
	class ExitGameScreen : RenderScreen {

		RenderScreen[] screens;
		AbstractButton.ButtonAction yesAction;

		public ExitGameScreen(AbstractButton.ButtonAction exitaction,params RenderScreen[] screens) {
			IsPopup = true;
			TransitionOnTime = System.TimeSpan.FromSeconds(0.20);

			// A null action falls back to loadMultiplayerScreen, so YES always has a handler.
			yesAction = exitaction == null ? loadMultiplayerScreen : exitaction;
			this.screens = screens;

			// The screens are disabled as soon as the popup is constructed, before it is
			// activated; only choiceNO enables them again.
			foreach (RenderScreen screen in screens) {
				screen.Disable();
			}
		}

		public override void Activate(bool instancePreserved) {
			if (!instancePreserved) {
				
				if (content == null)
					content = new ContentManager(ScreenManager.Game.Services, "Content");

				this.renderer = new SimpleRender(ScreenManager.GraphicsDevice);

				SpriteFont font = content.Load<SpriteFont>("fonts/gamefont14");

				Panel dialogPanel = new Panel(400, 200);
				dialogPanel.Layout = new VerticalLayout(10, VerticalLayout.Align.Middle);

				Label dialogQuestion = new Label("Do you realy want to exit game?", font);
				dialogPanel.AddElement(dialogQuestion);

				Panel dialogChoices = new Panel();
				dialogChoices.Layout = new HorizontalLayout(10, HorizontalLayout.Align.Top);

				Texture2D buttonTextureExit = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_UP");
				Texture2D buttonTextureExitPressed = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_DOWN");
				Texture2D buttonTextureExitHover = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_HOVER");

				// Both buttons share this size and the same three textures; they differ only in
				// their caption and their action.
				int buttonWidth = 200;
				int buttonHeight = 70;

				Button NO = new Button(buttonWidth, buttonHeight, font, "NO");
				NO.setAllTextures(buttonTextureExit);
				NO.PressedTexture = buttonTextureExitPressed;
				NO.HoverTexture = buttonTextureExitHover;
				NO.ButtonAction_DOWN_LEFT = choiceNO;
				NO.Access = new Cervebar.CtuFit.XnaGuiElements.Element.Base.AccessStrategy.MouseAccess(false);
				dialogChoices.AddElement(NO);

				Button YES = new Button(buttonWidth, buttonHeight, font, "YES");
				YES.setAllTextures(buttonTextureExit);
				YES.PressedTexture = buttonTextureExitPressed;
				YES.HoverTexture = buttonTextureExitHover;
				YES.ButtonAction_DOWN_LEFT = yesAction;
				YES.Access = new Cervebar.CtuFit.XnaGuiElements.Element.Base.AccessStrategy.MouseAccess(false);
				dialogChoices.AddElement(YES);


				dialogPanel.AddElement(dialogChoices);

				Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

				// Centres the panel horizontally and puts it 50 pixels below the vertical centre:
				// with a 1280x720 viewport and a 400x200 panel, startX is 640-200=440 and startY
				// is 360-100+50=310.
				int startX = viewport.Width / 2 - dialogPanel.Width / 2;
				int startY = viewport.Height / 2 - dialogPanel.Height / 2 + 50;

				dialogPanel.Move(startX, startY);

				// The icon is 50 pixels larger than the panel on both axes and is centred on the
				// viewport without the 50-pixel offset: with the numbers above it is 450x250 at
				// (415, 235).
				int iconWidth = dialogPanel.Width + 50;
				int iconHeight = dialogPanel.Height + 50;

				int iconX = viewport.Width / 2 - iconWidth / 2;
				int iconY = viewport.Height / 2 - iconHeight / 2;

				Icon icon = new Icon(iconX, iconY, iconWidth, iconHeight, content.Load<Texture2D>("UI/dialogExitBackground"));

				renderer.AddElement(icon);

				renderer.AddElement(dialogPanel);
			}
		}
		/// <summary>
		/// Undoes the constructor's Disable calls before closing, so the screens underneath take
		/// input again.
		/// </summary>
		public void choiceNO() {
			foreach (RenderScreen screen in screens) {
				screen.Enable();
			}

			ExitScreen();
		}

		/// <summary>
		/// The new background is created first so the same instance goes both into the list that
		/// LoadingScreen adds and into the MultiplayerMenuScreen.
		/// </summary>
		public void loadMultiplayerScreen() {
			MenuBackgroundScreen newbackground = new MenuBackgroundScreen();


			// The covered screens and this popup are all exited before loading starts, so none of
			// them remain once the new screens appear.
			foreach (RenderScreen screen in screens) {
				screen.ExitScreen();
			}
			ExitScreen();

			LoadingScreen.Load(ScreenManager, true, null, newbackground, new MultiplayerMenuScreen(newbackground));
		}
	}
}
