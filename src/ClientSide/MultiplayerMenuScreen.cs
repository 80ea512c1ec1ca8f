/*
 * Builds the multiplayer setup form: player name, server IP, room code, player count, hero
 * chooser, and Create, Connect and Back buttons. Activate lays these out in nested panels and
 * hands the root panel to a SimpleRender. createGame runs validate. On success it fills a
 * GameInformation from the fields and creates a GameUIScreen and a GameLogic bound to it. It then
 * swaps to both through LoadingScreen. On failure it disables the form and shows the validation
 * message on a NotValidMessageScreen. Back loads the main menu the same way, and Connect takes the
 * same path as Create.
 */
using System.Text.RegularExpressions;
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Element.Base;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.Layouts;
using Cervebar.CtuFit.XnaGuiElements.Element.Base.AccessStrategy;
using Cervebar.CtuFit.XnaGuiElements.Render;
using Cervebar.CtuFit.XnaGuiElements.Utils;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Sepulcher.ClientSide.Information;
using Sepulcher.ClientSide.Information.HeroeTypes;
using Sepulcher.uimodel;

namespace Sepulcher.ClientSide
{
    internal class MultiplayerMenuScreen : RenderScreen
    {
        private ChooseHeroeComponent chooseHeroeComponent;
        private TextField textfieldPlayerName;
        private TextField textfieldServerIP;
        private TextField textfieldRoomCode;
        private Spinner spinner;

        public MultiplayerMenuScreen(GameScreen background)
            : base(background)
        {
        }

        public override void Activate(bool instancePreserved)
        {
            // The form is built only on a fresh activation. A preserved instance keeps its
            // existing renderer and fields.
            if (!instancePreserved)
            {
                // Reuses a content manager that already exists, so textures loaded earlier are not
                // loaded a second time.
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                var font = content.Load<SpriteFont>("fonts/gamefont14");
                Texture2D notAffectedButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_UP");
                Texture2D pressedButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_DOWN");
                Texture2D hoverButton = content.Load<Texture2D>("screen/mainMenu/background2/buttonMAIN_HOVER");

                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                var menuColor = new Color(255, 236, 159);
                var textFieldColor = new Color(194, 150, 115);
                var graphicsDevice = ScreenManager.Game.GraphicsDevice;

                // The root panel stacks the hero row above the button row, centered with 10 pixels
                // between them.
                var panel = new Panel();
                panel.Layout = new VerticalLayout(10, VerticalLayout.Align.CENTER);

                // The left-aligned column holds the name, IP, room code and player-count rows,
                // spaced 15 pixels apart.
                var panel2 = new Panel();
                panel2.Layout = new VerticalLayout(15, VerticalLayout.Align.LEFT);

                // Places the field column beside the hero chooser in one horizontal row.
                var panelNameHeroe = new Panel();
                panelNameHeroe.Layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);
                chooseHeroeComponent = new ChooseHeroeComponent();
                chooseHeroeComponent.LoadComponentContent(content);

                var panelName = new Panel();
                panelName.Layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);

                var labelName = new Label("Name: ", font, menuColor);
                panelName.AddElement(labelName);

                textfieldPlayerName = new TextField(200, 40, font, textFieldColor, graphicsDevice); 
                textfieldPlayerName.SetTextPositionWithPadding(10, 8);
                textfieldPlayerName.NotAffectedTexture = content.Load<Texture2D>("UI/Sepulchercomponents/textfield");
                textfieldPlayerName.HoverTexture = content.Load<Texture2D>("UI/Sepulchercomponents/textfield_HOVER");
                // The text field keeps the name to at most 8 characters.
                textfieldPlayerName.MaxText = 8;
                panelName.AddElement(textfieldPlayerName);
                textfieldPlayerName.Text = "Player";

                panel2.AddElement(panelName);

                var panelServerIP = new Panel();
                panelServerIP.Layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);

                var labelServerIP = new Label("Server IP:", font, menuColor);
                panelServerIP.AddElement(labelServerIP);

                textfieldServerIP = new TextField(200, 40, font, textFieldColor, graphicsDevice); 
                textfieldServerIP.SetTextPositionWithPadding(10, 8);
                textfieldServerIP.NotAffectedTexture = content.Load<Texture2D>("UI/Sepulchercomponents/textfield");
                textfieldServerIP.HoverTexture = content.Load<Texture2D>("UI/Sepulchercomponents/textfield_HOVER");
                textfieldServerIP.MaxText = 15;
                // The SEPULCHER_SERVER_IP environment variable overrides the built-in default
                // server address when it is set.
                textfieldServerIP.Text = System.Environment.GetEnvironmentVariable("SEPULCHER_SERVER_IP") ?? "192.168.0.210";
                panelServerIP.AddElement(textfieldServerIP);
                panel2.AddElement(panelServerIP);

                var panelRoomCode = new Panel();
                panelRoomCode.Layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);

                var labelRoomCode = new Label("Room code:", font, menuColor);
                panelRoomCode.AddElement(labelRoomCode);

                textfieldRoomCode = new TextField(200, 40, font, textFieldColor, graphicsDevice);
                textfieldRoomCode.SetTextPositionWithPadding(10, 8);
                textfieldRoomCode.NotAffectedTexture = content.Load<Texture2D>("UI/Sepulchercomponents/textfield");
                textfieldRoomCode.HoverTexture = content.Load<Texture2D>("UI/Sepulchercomponents/textfield_HOVER");
                textfieldRoomCode.MaxText = 8;
                textfieldRoomCode.Text = "room1";
                // The row is added to the column before it gets its field. Both are the same
                // object references, so the column still shows the field.
                panel2.AddElement(panelRoomCode);
                panelRoomCode.AddElement(textfieldRoomCode);

                var panelNofPlayers = new Panel();
                panelNofPlayers.Layout = new HorizontalLayout(10, HorizontalLayout.Align.CENTER);

                var labelNofPlayers = new Label("Number of Players:", font, menuColor);
                panelNofPlayers.AddElement(labelNofPlayers);

                // A TextureCrate carries one texture for each button state (pressed, idle, hover
                // and disabled) for one spinner arrow.
                TextureCrate downArrow = new TextureCrate();
                downArrow.PressedTexture = content.Load<Texture2D>("UI/Sepulchercomponents/upSpinner_DOWN");
                downArrow.NotAffectedTexture = content.Load<Texture2D>("UI/Sepulchercomponents/upSpinner_NOTAFFECTED");
                downArrow.HoverTexture = content.Load<Texture2D>("UI/Sepulchercomponents/upSpinner_HOVER");
                downArrow.DisabledTexture = content.Load<Texture2D>("UI/Sepulchercomponents/upSpinner_DISABLED");

                TextureCrate upArrow = new TextureCrate();
                upArrow.PressedTexture = content.Load<Texture2D>("UI/Sepulchercomponents/downSpinner_DOWN");
                upArrow.NotAffectedTexture = content.Load<Texture2D>("UI/Sepulchercomponents/downSpinner_NOTAFFECTED");
                upArrow.HoverTexture = content.Load<Texture2D>("UI/Sepulchercomponents/downSpinner_HOVER");
                upArrow.DisabledTexture = content.Load<Texture2D>("UI/Sepulchercomponents/downSpinner_DISABLED");

                Texture2D backgroundForSpinner = content.Load<Texture2D>("UI/Sepulchercomponents/spinnerBack");

                // The spinner starts at 1 and is limited to 1..5, which keeps the later byte cast
                // in range.
                spinner = new Spinner(50, 30, 25, font, backgroundForSpinner, downArrow, upArrow, 1);
                spinner.MinValue = 1;
                spinner.MaxValue = 5;
                spinner.TextColor = textFieldColor;
                panelNofPlayers.AddElement(spinner);
                // Grows the row by the spinner height plus the label height plus 10 pixels.
                panelNofPlayers.IncreaseHeight(spinner.Height + labelNofPlayers.Height + 10);


                panel2.AddElement(panelNofPlayers);
                panelNameHeroe.AddElement(panel2);

                panelNameHeroe.AddElement(chooseHeroeComponent);

                panel.AddElement(panelNameHeroe);

                int buttonWidth = 200;
                int buttonHeight = 70;

                var panelButtons = new Panel();
                var createGameButton = new Button(buttonWidth, buttonHeight, font, "Create Game");
                createGameButton.setAllTextures(notAffectedButton);
                createGameButton.PressedTexture = pressedButton;
                createGameButton.HoverTexture = hoverButton;
                // Each button runs its handler when the left mouse button goes down.
                createGameButton.ButtonAction_DOWN_LEFT = createGame;
                createGameButton.Access = new MouseAccess(false);
                
                var connectGameButton = new Button(buttonWidth, buttonHeight, font, "Connect Game");
                connectGameButton.setAllTextures(notAffectedButton);
                connectGameButton.PressedTexture = pressedButton;
                connectGameButton.HoverTexture = hoverButton;
                connectGameButton.ButtonAction_DOWN_LEFT = connectGame;
                connectGameButton.Access = new MouseAccess(false);

                var backToMMbutton = new Button(buttonWidth, buttonHeight, font, "Back");
                backToMMbutton.setAllTextures(notAffectedButton);
                backToMMbutton.PressedTexture = pressedButton;
                backToMMbutton.HoverTexture = hoverButton;
                backToMMbutton.ButtonAction_DOWN_LEFT = backSelected;
                backToMMbutton.Access = new MouseAccess(false);

                panelButtons.AddElement(createGameButton);
                panelButtons.AddElement(connectGameButton);
                panelButtons.AddElement(backToMMbutton);
                panel.AddElement(panelButtons);

                // Centers the form horizontally and leaves a 20-pixel gap below it. For example, a
                // 1280-wide viewport and a 600-wide panel give x = 640 - 300 = 340.
                int x = viewport.Width / 2 - panel.Width / 2;
                int y = viewport.Height - panel.Height - 20;
                panel.Move(x, y);

                // The renderer is created only here, so createGame can disable its elements later.
                this.renderer = new SimpleRender(ScreenManager.GraphicsDevice);
                this.renderer.AddElement(panel);
            }
        }

        private void backSelected()
        {
            // One background instance is passed both as a screen to load and as the main menu's
            // background, so the two share it.
            var menuBackgroundScreen = new MenuBackgroundScreen();
            LoadingScreen.Load(ScreenManager, true, null,
               menuBackgroundScreen,
               new MainMenuScreen(menuBackgroundScreen)); 
            this.ExitScreen();
        }

        private void createGame()
        {
            // validate returns the literal "valid" on success and otherwise returns the message to
            // show.
            string state = validate();
            if (state.Equals("valid"))
            {
                GameInformation gameInformation = new GameInformation();
                gameInformation.Port = 3322;
                gameInformation.ServerIP = textfieldServerIP.Text;
                gameInformation.RoomCode = textfieldRoomCode.Text;
                // The spinner value is at most 5, so the byte cast cannot overflow.
                gameInformation.NumberOfPlayer = (byte) spinner.getValue();
                gameInformation.Heroe = Heroe.GetHeroe(chooseHeroeComponent.getSelectedHeroeType());
                Player player = new Player(textfieldPlayerName.Text);
                gameInformation.Player = player;
                GameUIScreen gameUiScreen = new GameUIScreen(gameInformation);
                // GameLogic receives the UI screen it drives, and both share the same
                // GameInformation.
                GameLogic.GameLogic gameLogic = new GameLogic.GameLogic(gameUiScreen, gameInformation);

                // LoadingScreen exits every current screen, then adds the logic screen and the UI
                // screen in that order once the old screens are gone.
                LoadingScreen.Load(ScreenManager, true, null, gameLogic, gameUiScreen);
                this.ExitScreen();
            }
            else
            {
                // The form is disabled so it takes no input while the message screen is up. The
                // renderer is handed to that screen.
                renderer.DisableElements();
                ScreenManager.AddScreen(new NotValidMessageScreen(state, renderer), null);
            }
        }

        /// <summary>
        /// The checks run in order and the first failure decides the message, so an empty field is
        /// reported before a format error.
        /// </summary>
        private string validate()
        {
            if(textfieldRoomCode.Text.Equals(""))
            {
                return "Room code can not be empty!";
            }
            if(textfieldServerIP.Text.Equals(""))
            {
                return "server IP can not be empty!";
            }
            if (textfieldPlayerName.Text.Equals(""))
            {
                return "Player name can not be empty!";
            }

            string pattern = @"^([01]?\d\d?|2[0-4]\d|25[0-5])\." +
              @"([01]?\d\d?|2[0-4]\d|25[0-5])\." +
              @"([01]?\d\d?|2[0-4]\d|25[0-5])\." +
              @"([01]?\d\d?|2[0-4]\d|25[0-5])$";

            Regex r = new Regex(pattern);
            if (!r.IsMatch(textfieldServerIP.Text))
            {
                return "IP adress is incorrect!";
            }
            // Only ASCII letters and digits are allowed, so "room1" passes and "room-1" fails.
            pattern = @"^[a-zA-Z0-9]+$";
            r = new Regex(pattern);
            if (!r.IsMatch(textfieldRoomCode.Text))
            {
                return "Room code is invalid!\nNo special characters allowed!";
            }

            // Letters, digits and the space character are allowed, so "Player One" passes the
            // pattern.
            pattern = @"^[a-zA-Z0-9\x20]+$";
            Regex r2 = new Regex(pattern);
            if (!r2.IsMatch(textfieldPlayerName.Text))
            {
                return "Player name is invalid!\nNo special characters allowed!";
            }
            // Names longer than 10 characters are rejected here.
            if(textfieldPlayerName.Text.Length > 10)
            {
                return "Player name slould be smaller than 10.!";
            }
            return "valid";

        }

        /// <summary>
        /// Connecting uses the same validation and game setup as creating a game.
        /// </summary>
        private void connectGame()
        {
            createGame();
        }
    }

}
