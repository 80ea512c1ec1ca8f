/*
 * Runs the client's game screen: on activation it connects to the server through ServerLogic,
 * loads tile textures and models, and then each frame applies queued server commands, reads mouse
 * and keyboard input, moves the camera, and updates and draws the map and heroes. Commands enter a
 * queue through addCommand and are applied in Update under serverLogic.LOCK. The same lock guards
 * highlight changes made by mouse picking. Player input becomes requests written to serverLogic:
 * move, use skill, end turn and a periodic ping. If the connection fails at activation, the screen
 * only shows a centered message and watches for Escape.
 */
using Cervebar.CtuFit.XnaGuiElements.Element;
using Cervebar.CtuFit.XnaGuiElements.Render;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using SepulcherCommon;
using SepulcherCommon.Enums;
using SepulcherCommons.Structures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sepulcher.XNA;
using Sepulcher.XNA.VisualEffects;
using Sepulcher.XNA.Enums;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Sepulcher.ClientSide.Information;
using Microsoft.Xna.Framework.Media;
using Sepulcher.ClientSide.Information.HeroeTypes;
using SepulcherCommon.Requests;
using SepulcherCommons;
using SepulcherCommon.SystemCommands;
using SepulcherCommon.Modules;
using SkinnedModel;
using Sepulcher.BussinesTier;
using SepulcherCommon.GameCommands;
using Point = SepulcherCommons.Structures.Point;

namespace Sepulcher.ClientSide.GameLogic
{
    class GameLogic : RenderScreen, ICommandAble, IXnaGame
    {
        /// <summary>
        /// Static, so every GameLogic instance shares one module; mouse picking asks it for the
        /// highlight set around the tile under the cursor while a skill is being targeted.
        /// </summary>
        public static HightlightModule HightlightModule = new HightlightModule();

        /// <summary>
        /// Created in Activate only when the connection succeeds and the instance is not preserved;
        /// command handlers and Draw use it without a null check.
        /// </summary>
        public  XnaMap xnaMap;

        /// <summary>
        /// Stays null until a NEWMODEL command arrives whose PlayerID matches this player's; the
        /// Space key handler reads its ID, so Space must not be pressed before then.
        /// </summary>
        public XnaHeroe actualHeroe;

        /// <summary>
        /// Heroes and creatures keyed by the model ID the server sends; NEWMODEL adds with
        /// Dictionary.Add, so a repeated ID throws.
        /// </summary>
        public Dictionary<int, XnaHeroe> xnaHeroeDictionary = new Dictionary<int, XnaHeroe>();
        /// <summary>
        /// Cleared at the start of each hero update pass; any ID it holds when that pass ends is
        /// removed from xnaHeroeDictionary afterwards.
        /// </summary>
        public List<int> outModel = new List<int>();

        /// <summary>
        /// Static and rebuilt in Activate, then handed to Convertor, which turns NEWTILE commands
        /// into textured tiles.
        /// </summary>
        public static Dictionary<TileType, Texture2D> textureDictionary;
        private Dictionary<ModelType, Model> modelDictionary;

        public ICollection<XnaHeroe> getAllHeroes()
        {
            return xnaHeroeDictionary.Values;
        }


        //--------------------------------------------------------
        Model billboard;
        /// <summary>
        /// MOVE sends a MoveRequest on left click; TARGET picks a tile on every pass to refresh
        /// highlights and sends a UseSkillRequest on left click.
        /// </summary>
        public MouseActionType actualMouseAction = MouseActionType.MOVE;
        MouseState prevMouseState;
        public string floatingtextText = "";
        public SpriteFont floatingtextFont;
        ServerLogic serverLogic;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Filled by addCommand and drained only in Update(GameTime), inside the serverLogic.LOCK
        /// block.
        /// </summary>
        Queue<SepulcherCommand> sepulcherCommandQueue = new Queue<SepulcherCommand>();

        public bool hightlightEnable = true;
        public EffectPool effectPool;

        Matrix cameraMatrix;

        /// <summary>
        /// Starts 12 units above and 14 units along Z from cameraLookAt, the same offset
        /// centerCamera applies around a hero.
        /// </summary>
        public Vector3 cameraPosition = new Vector3(100.0f, 12.0f, 114.0f);
        private Vector3 cameraLookAt = new Vector3(100.0f, 0.0f, 100.0f);

        private Vector3 v = new Vector3(0.0f, 0.0f, 0.5f);
        private Vector3 newcamera = new Vector3(0.0f, 0.0f, 0.0f);

        Matrix viewMatrix;
        Matrix projectionMatrix;

        /// <summary>
        /// Set to the tile hit by the last pick in CheckMouseClick.
        /// </summary>
        XnaTile mouseOnTile;
        XnaTile prevMouseTile;

        /// <summary>
        /// Remembers the skill chosen by wantUseSkill so the later left click can send it together
        /// with the target tile.
        /// </summary>
        SkillNumber TargetSkillNumber;

        /// <summary>
        /// Toggled by Disable and Enable; when false, Update returns at once (including the ping
        /// counter), but Draw still runs.
        /// </summary>
        private bool enabled = true;

        BoundingFrustum boundingFrustum;

        SoundEffect se;

        GameInformation gameInformation;

        /// <summary>
        /// Result of ServerLogic.RemoteInit in Activate; when false, Update only checks Escape and
        /// Draw only draws the error label.
        /// </summary>
        private bool iscorrectRemoteInit;
        GameUIScreen ui;

        /// <summary>
        /// Only stores its arguments; connection, content and the map are set up later in Activate.
        /// </summary>
        public GameLogic(GameUIScreen ui, GameInformation gameInformation)
        {
            this.ui = ui;
            this.gameInformation = gameInformation;

        }

        /// <summary>
        /// ServerLogic is created before RemoteInit is tried, so serverLogic is non-null in both
        /// branches and ExitScreen can always call stopThread.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {

            serverLogic = new ServerLogic(this);

            iscorrectRemoteInit = serverLogic.RemoteInit();

            // Failed connection: build a renderer holding a single label centered in the viewport.
            // For example, an 800x600 viewport and a 200x20 label give x = 400 - 100 = 300 and y =
            // 300 - 10 = 290.
            if(!iscorrectRemoteInit)
            {
                if (content == null)
                {
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                }

                renderer = new SimpleRender(base.ScreenManager.GraphicsDevice);
                SpriteFont spriteFont = content.Load<SpriteFont>("fonts/gamefont14");
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Label l = new Label("Server not connect.", spriteFont);
                int x = viewport.Width / 2 - l.Width / 2;
                int y = viewport.Height / 2 - l.Height / 2;
                l.Move(x, y);
                renderer.AddElement(l);

                return;
            }

           
            
            // Only reached after a successful connection: the UI screen gets a reference back to
            // this screen, and the game's Gate is registered to close serverLogic.
            ui.registerGameLogic(this);

            ScreenNamespace.Gate gate = (ScreenNamespace.Gate)base.ScreenManager.Game;
            gate.registerToClose(serverLogic);

            renderer = new SimpleRender(base.ScreenManager.GraphicsDevice);
            

            // Everything below is skipped when the instance is preserved, so the map,
            // dictionaries, effect pool and fonts must survive from the earlier activation.
            if (!instancePreserved)
            {
                if (content == null)
                {
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                }

                spriteBatch = ScreenManager.SpriteBatch;
                GraphicsDevice device = ScreenManager.GraphicsDevice;

                xnaMap = new XnaMap(ScreenManager.GraphicsDevice);

                // Must run before any picking or drawing, since it builds the projection matrix
                // that GetPickRay and Draw use.
                InitializeTransform();

                // Each TileType is added once; a repeated key here would make Dictionary.Add throw
                // during activation.
                textureDictionary = new Dictionary<TileType, Texture2D>();

               
                textureDictionary.Add(TileType.Wall, content.Load<Texture2D>(@"tiles\classic\wall"));
                textureDictionary.Add(TileType.Classic, content.Load<Texture2D>(@"tiles\classic\classic"));
                textureDictionary.Add(TileType.Classic2, content.Load<Texture2D>(@"tiles\classic\classic2"));
                textureDictionary.Add(TileType.Classic3, content.Load<Texture2D>(@"tiles\classic\classic3"));
                textureDictionary.Add(TileType.Blood1, content.Load<Texture2D>(@"tiles\classic\blood1"));
                textureDictionary.Add(TileType.Blood2, content.Load<Texture2D>(@"tiles\classic\blood2"));
                textureDictionary.Add(TileType.Blood3, content.Load<Texture2D>(@"tiles\classic\blood3"));
                textureDictionary.Add(TileType.Blood4, content.Load<Texture2D>(@"tiles\classic\blood4"));
                textureDictionary.Add(TileType.Moldoranment, content.Load<Texture2D>(@"tiles\classic\moldoranment"));
                textureDictionary.Add(TileType.Muck1, content.Load<Texture2D>(@"tiles\classic\muck1"));
                textureDictionary.Add(TileType.Muck2, content.Load<Texture2D>(@"tiles\classic\muck2"));
                textureDictionary.Add(TileType.Muck3, content.Load<Texture2D>(@"tiles\classic\muck3"));
                textureDictionary.Add(TileType.Muck4, content.Load<Texture2D>(@"tiles\classic\muck4"));
                textureDictionary.Add(TileType.Muck5, content.Load<Texture2D>(@"tiles\classic\muck5"));
                textureDictionary.Add(TileType.Muck6, content.Load<Texture2D>(@"tiles\classic\muck6"));
                textureDictionary.Add(TileType.Muck7, content.Load<Texture2D>(@"tiles\classic\muck7"));
                textureDictionary.Add(TileType.Ornament, content.Load<Texture2D>(@"tiles\classic\ornament"));
                textureDictionary.Add(TileType.Rune, content.Load<Texture2D>(@"tiles\classic\rune"));
                textureDictionary.Add(TileType.Script1, content.Load<Texture2D>(@"tiles\classic\script1"));
                textureDictionary.Add(TileType.Script2, content.Load<Texture2D>(@"tiles\classic\script2"));
                textureDictionary.Add(TileType.Shard, content.Load<Texture2D>(@"tiles\classic\shard"));
                textureDictionary.Add(TileType.Water, content.Load<Texture2D>(@"tiles\classic\water"));
                textureDictionary.Add(TileType.Trap, content.Load<Texture2D>(@"tiles\trap1"));

                textureDictionary.Add(TileType.CubeQueen1, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_1"));
                textureDictionary.Add(TileType.CubeQueen2, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_2"));
                textureDictionary.Add(TileType.CubeQueen3, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_3"));
                textureDictionary.Add(TileType.CubeQueen4, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_4"));
                textureDictionary.Add(TileType.CubeQueen5, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_5"));
                textureDictionary.Add(TileType.CubeQueen6, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_6"));
                textureDictionary.Add(TileType.CubeQueen7, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_7"));
                textureDictionary.Add(TileType.CubeQueen8, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_8"));
                textureDictionary.Add(TileType.CubeQueen9, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_9"));
                textureDictionary.Add(TileType.CubeQueen10, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_10"));
                textureDictionary.Add(TileType.CubeQueen11, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_11"));
                textureDictionary.Add(TileType.CubeQueen12, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_12"));
                textureDictionary.Add(TileType.CubeQueen13, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_13"));
                textureDictionary.Add(TileType.CubeQueen14, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_14"));
                textureDictionary.Add(TileType.CubeQueen15, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_15"));
                textureDictionary.Add(TileType.CubeQueen16, content.Load<Texture2D>(@"tiles\rooms\cubequeen\tile_queen_16"));
                
                textureDictionary.Add(TileType.Trava1, content.Load<Texture2D>(@"tiles\green\trava"));
                textureDictionary.Add(TileType.Trava2, content.Load<Texture2D>(@"tiles\green\trava2"));
                textureDictionary.Add(TileType.Blood1_1, content.Load<Texture2D>(@"tiles\blood\blood_6"));
                textureDictionary.Add(TileType.Blood1_2, content.Load<Texture2D>(@"tiles\blood\blood_1"));
                textureDictionary.Add(TileType.Blood1_3, content.Load<Texture2D>(@"tiles\blood\blood_2"));
                textureDictionary.Add(TileType.Blood1_4, content.Load<Texture2D>(@"tiles\blood\blood_3"));
                textureDictionary.Add(TileType.Blood1_5, content.Load<Texture2D>(@"tiles\blood\blood_5"));
                textureDictionary.Add(TileType.Blood2_1, content.Load<Texture2D>(@"tiles\blood\blood_inside_1"));
                textureDictionary.Add(TileType.Blood2_2, content.Load<Texture2D>(@"tiles\blood\blood_inside_2"));
                textureDictionary.Add(TileType.Blood2_3, content.Load<Texture2D>(@"tiles\blood\blood_inside_3"));
                textureDictionary.Add(TileType.Blood2_4, content.Load<Texture2D>(@"tiles\blood\blood_inside_4"));
                textureDictionary.Add(TileType.Blood2_5, content.Load<Texture2D>(@"tiles\blood\blood_inside_5"));
                textureDictionary.Add(TileType.Blood2_6, content.Load<Texture2D>(@"tiles\blood\blood_inside_6"));
                textureDictionary.Add(TileType.Blood2_7, content.Load<Texture2D>(@"tiles\blood\blood_inside_7"));
                textureDictionary.Add(TileType.Cracked1, content.Load<Texture2D>(@"tiles\cracked\cracked_4"));

                
                // Hero and creature models, keyed by ModelType and passed to Convertor for
                // NEWMODEL commands.
                modelDictionary = new Dictionary<ModelType, Model>();


                modelDictionary.Add(ModelType.Priest, content.Load<Model>(@"priest\priest_merged-idle"));
                modelDictionary.Add(ModelType.Warrior, content.Load<Model>(@"warrior\warrior-idle"));
                modelDictionary.Add(ModelType.WarriorWeapon, content.Load<Model>(@"warrior\axe1"));
          
                modelDictionary.Add(ModelType.Fleur, content.Load<Model>(@"fleur\fleur-idle"));
                modelDictionary.Add(ModelType.Zombie, content.Load<Model>(@"zombie\zombie-bindpose"));

                // The pool gets this screen, and solveEffectCommand later takes effects from it by
                // EffectType.
                effectPool = new EffectPool(content, device, this);

                content.Load<SoundEffect>(@"sounds\heal");

                billboard = content.Load<Model>("Cube");

                floatingtextFont = content.Load<SpriteFont>("Font");

                // viewMatrix has not been built yet at this point (it is still its default value).
                // Draw resets boundingFrustum.Matrix each frame before use.
                boundingFrustum = new BoundingFrustum(viewMatrix * projectionMatrix);

                // Convertor reads these static fields, so it can only build tiles and heroes after
                // this assignment.
                Convertor.textureDictionary = textureDictionary;
                Convertor.modelDictionary = modelDictionary;
            }
        }

        /// <summary>
        /// cameraMatrix becomes a translation of 1 on X and is passed to xnaMap.draw. The
        /// projection uses a 45 degree field of view, the viewport's width/height as aspect ratio
        /// (1280x720 gives about 1.78), and clip planes at 1 and 100, so anything more than 100
        /// units from the camera is clipped.
        /// </summary>
        private void InitializeTransform()
        {
            cameraMatrix = Matrix.Identity * Matrix.CreateTranslation(1.0f, 0.0f, 0.0f);
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f),
                (float)ScreenManager.GraphicsDevice.Viewport.Width / (float)ScreenManager.GraphicsDevice.Viewport.Height, 1.0f, 100.0f);
        }

        /// <summary>
        /// Enqueues without taking serverLogic.LOCK itself; Update reads the queue inside that
        /// lock.
        /// </summary>
        public void addCommand(SepulcherCommand sCommand)
        {
            this.sepulcherCommandQueue.Enqueue(sCommand);
        }

        /// <summary>
        /// Applies one server command to local state by its Type. PING and NEWCHAT are accepted and
        /// do nothing, and unknown types fall through to default.
        /// </summary>
        public void executeCommand(SepulcherCommand command)
        {
            switch(command.Type)
            {
                case SepulcherCommandType.NEWTILE:
                    NewTileCommand NTC = (NewTileCommand)command;
                    xnaMap.joinXnaTiles(Convertor.mapToXNATile(NTC, ScreenManager.GraphicsDevice));
                    break;
                case SepulcherCommandType.NEWMODEL:
                    NewModelCommand NMC = (NewModelCommand)command;
                    // Dictionary.Add throws if the server sends the same model ID twice.
                    xnaHeroeDictionary.Add(NMC.ID, Convertor.heroeToXNAHeroe(this, ScreenManager.GraphicsDevice, floatingtextFont, NMC));
                    if (NMC.PlayerID == gameInformation.PlayerID) actualHeroe = xnaHeroeDictionary[NMC.ID];
                    break;
                case SepulcherCommandType.HIGHLIGHT:
                    HightlightCommand HLC = (HightlightCommand)command;
                    xnaMap.JoinHighlight(HLC.Point, HLC.Colour);
                    break;
                case SepulcherCommandType.MOVE:
                    MoveCommand MC = (MoveCommand)command;
                    moveTo(MC.ModelID, MC.Point);
                    break;
                case SepulcherCommandType.CLEARHIGHLIGHT:
                    clearHighlight();
                    break;
                case SepulcherCommandType.PUTMODELONPOSITION:
                    PutModelOnPositionCommand PMOP = (PutModelOnPositionCommand)command;
                    // The server's Point is two-dimensional: its X maps to world X and its Y to
                    // world Z, while the model's height is left as it is. The indexer requires the
                    // ID to be known.
                    xnaHeroeDictionary[PMOP.ModelID].position.X = PMOP.Point.X;
                    xnaHeroeDictionary[PMOP.ModelID].position.Z = PMOP.Point.Y;
                    break;
                case SepulcherCommandType.EFFECT:
                    solveEffectCommand((EffectCommand)command);
                    break;
                case SepulcherCommandType.PING:
                    break;
                case SepulcherCommandType.FLOATINGTEXT:
                    solveFloatingText((FloatingTextCommand)command);
                    break;
                case SepulcherCommandType.KILLCREATURE:
                    killCreature((KillCreatureCommand)command);
                    break;
                case SepulcherCommandType.ATTRIBUTES:
                    AttributesCommand AC = (AttributesCommand)command;
                    ui.setActualAttributes(new HeroeAttributes(AC.Heal, AC.Armor, AC.Steps, AC.Actions));
                    break;
                case SepulcherCommandType.NEWCHAT:
                    break;
                case SepulcherCommandType.PLAYERINFORMATION:
                    PlayerInformationCommand PIC = (PlayerInformationCommand)command;
                    ui.addChatPlayer(new Player(PIC.Name, PIC.PlayerID));
                    break;    
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds the target tile to the hero's path using the map's tile dictionary; whoID must
        /// already be in xnaHeroeDictionary or the indexer throws.
        /// </summary>
        public void moveTo(int whoID, Point point)
        {
            xnaHeroeDictionary[whoID].joinTileToPath(point, xnaMap.xnaTileDictionary);
        }

        
        /// <summary>
        /// Unknown IDs are ignored. The model is not removed here; it is flagged as dying and plays
        /// its Death animation.
        /// </summary>
        private void killCreature(KillCreatureCommand command)
        {
            if (!xnaHeroeDictionary.ContainsKey(command.ID))
                return;

            xnaHeroeDictionary[command.ID].dieing = true;
            xnaHeroeDictionary[command.ID].playAnimation("Death", false, true);
        }

        /// <summary>
        /// Unknown target IDs are ignored; otherwise a fresh effect of the requested type is taken
        /// from effectPool and attached to the target.
        /// </summary>
        public void solveEffectCommand(EffectCommand command)
        {
          
            if (!xnaHeroeDictionary.ContainsKey(command.TargetID))
                return;

            xnaHeroeDictionary[command.TargetID].visualEffects.Add(effectPool.getEffect(command.EffectType));
        }

        /// <summary>
        /// Builds text for the model's floating text: DAMAGE gives for example "5 Damage" in red,
        /// EVADE gives "Evade" in olive, FAIL gives "Fail" in purple, and any other type is shown
        /// as "&lt;number&gt; Heal" in green. Unknown model IDs are ignored.
        /// </summary>
        public void solveFloatingText(FloatingTextCommand command)
        {
            if (!xnaHeroeDictionary.ContainsKey(command.ModelID))
            {
                return; 
            }

            
            FloatingTextEffect FTE = null;
            switch(command.TextType)
            {
                case FloatingTextType.DAMAGE:
                    FTE = new FloatingTextEffect(command.Number + " Damage", Color.Red, floatingtextFont, 2.5f, ScreenManager.GraphicsDevice, xnaHeroeDictionary[command.ModelID]);
                    break;
                case FloatingTextType.EVADE:
                    FTE = new FloatingTextEffect("Evade", Color.Olive, floatingtextFont, 2.5f, ScreenManager.GraphicsDevice, xnaHeroeDictionary[command.ModelID]);
                    break;
                case FloatingTextType.FAIL:
                    FTE = new FloatingTextEffect("Fail", Color.Purple, floatingtextFont, 2.5f, ScreenManager.GraphicsDevice, xnaHeroeDictionary[command.ModelID]);
                    break;
                default:
                    FTE = new FloatingTextEffect(command.Number + " Heal", Color.Green, floatingtextFont, 2.5f, ScreenManager.GraphicsDevice, xnaHeroeDictionary[command.ModelID]);
                    break;
            }

            xnaHeroeDictionary[command.ModelID].visualEffects.Add(FTE);
        }

        /// <summary>
        /// Resetting to MOVE drops any skill targeting that was in progress, so the next left click
        /// sends a move.
        /// </summary>
        public void endTurn()
        {
            serverLogic.Write(new EndTurnRequest());

            this.actualMouseAction = MouseActionType.MOVE;
        }

        /// <summary>
        /// Puts the camera 12 up and 14 along Z from the model's absolute position and looks
        /// straight at it. An unknown modelID throws from the dictionary indexer.
        /// </summary>
        public void centerCamera(int modelID)
        {
            cameraPosition = xnaHeroeDictionary[modelID].getAbsolutePosition() + new Vector3(0, 12, 14);
            cameraLookAt = xnaHeroeDictionary[modelID].getAbsolutePosition();
        }

        public void wantUseItem(string itemId)
        {

        }

        /// <summary>
        /// Sends a UseSkillRequest with a null point straight away, then switches to TARGET so that
        /// a later left click sends the same skill again with the picked tile.
        /// </summary>
        public void wantUseSkill(SkillNumber skillnumber)
        {
            actualMouseAction = MouseActionType.TARGET;

            TargetSkillNumber = skillnumber;

            serverLogic.Write(new UseSkillRequest(skillnumber, null));
        }

        public void clearHighlight()
        {
            xnaMap.clearHighlight();
        }

        /// <summary>
        /// Clicks are blocked while any hero is still moving; an empty dictionary allows them.
        /// </summary>
        public bool isMouseClickEnable()
        {
            foreach (XnaHeroe h in xnaHeroeDictionary.Values)
            {
                if (h.isMoving() == true)
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Unprojects the cursor at depth 0 (near plane) and depth 1 (far plane) with the current
        /// view and projection, and aims a ray from the near point toward the far point. viewMatrix
        /// is the one built in the last Update.
        /// </summary>
        private Ray GetPickRay()
        {
            MouseState mouseState = Mouse.GetState();

            int x = mouseState.X;
            int y = mouseState.Y;

            Vector3 nearsource = new Vector3(x, y, 0f);
            Vector3 farsource = new Vector3(x, y, 1f);

            Matrix world = Matrix.Identity;

            Vector3 nearPoint = ScreenManager.GraphicsDevice.Viewport.Unproject(nearsource,
                projectionMatrix,
                viewMatrix,
                world);

            Vector3 farPoint = ScreenManager.GraphicsDevice.Viewport.Unproject(farsource,
                projectionMatrix,
                viewMatrix,
                world);

            // Create a ray from the near clip plane to the far clip plane.
            Vector3 direction = farPoint - nearPoint;
            direction.Normalize();
            Ray pickRay = new Ray(nearPoint, direction);

            return pickRay;
        }

        /// <summary>
        /// Reacts only on the pass where the right button changes from released to pressed. It
        /// picks the nearest on-screen tile the ray hits, using the smallest intersection distance;
        /// index stays -1 when nothing is hit.
        /// </summary>
        private void rightClick()
        {
            MouseState mouseState = Mouse.GetState();
            bool rightClick = mouseState.RightButton == ButtonState.Pressed && prevMouseState.RightButton == ButtonState.Released;

            if (!rightClick)
            {
                return;
            }

            XnaTile[] xnaTileArr = xnaMap.tileOnScreen.ToArray();
            Ray ray = GetPickRay();

            int index = -1;
            float minDist = float.MaxValue;

            for (int i = 0; i < xnaTileArr.Length; i++)
            {
                BoundingBox box = xnaTileArr[i].getBoundingBox();              

                float? result = ray.Intersects(box);

                if (result.HasValue && result.Value < minDist)
                {
                    index = i;
                    minDist = result.Value;
                }
            }
            
            if (index == -1)
            {
               
                return;
            }

           
        }

        /// <summary>
        /// Called once per Update. The early returns below skip the prevMouseState update at the
        /// end, so edge detection then compares against the state from the last full pass.
        /// </summary>
        private void CheckMouseClick()
        {
            MouseState mouseState = Mouse.GetState();

            if (IsMouseOnUI(mouseState.X, mouseState.Y))
            {
                return;
            }

            rightClick();
            
            if (isMouseClickEnable() == false)
            {
                return;
            }

            
            // While the right button is down and the left was up on the last full pass, the mode
            // goes back to MOVE, which cancels skill targeting.
            if (mouseState.RightButton == ButtonState.Pressed && prevMouseState.LeftButton == ButtonState.Released)
            {
                actualMouseAction = MouseActionType.MOVE;
            }
            

            // In TARGET mode the pick runs on every pass, not only on clicks, so the highlight
            // follows the cursor.
            if ((mouseState.LeftButton == ButtonState.Pressed && prevMouseState.LeftButton == ButtonState.Released) || actualMouseAction == MouseActionType.TARGET)
            {
               
                XnaTile[] xnaTileArr = xnaMap.tileOnScreen.ToArray();
               
                Ray ray = GetPickRay();

                int index = -1;
                float minDist = float.MaxValue;

                // Keeps the tile with the smallest hit distance along the ray, which is the one
                // nearest the camera when tiles overlap on screen.
                for (int i = 0; i < xnaTileArr.Length; i++)
                {
                    BoundingBox box = xnaTileArr[i].getBoundingBox();

                    float? result = ray.Intersects(box);

                    if (result.HasValue && result.Value < minDist)
                    {
                        index = i;
                        minDist = result.Value;
                    }
                }

                if (index > -1)
                {
                    mouseOnTile = xnaTileArr[index];

                    Point p = new Point(xnaTileArr[index].X, xnaTileArr[index].Z);

                    if (actualMouseAction == MouseActionType.TARGET)
                    {
                        // Replaces the map's highlight set under the same lock Update holds while
                        // it applies queued commands, which can also change highlights.
                        lock (serverLogic.LOCK)
                        {
                            xnaMap.highlightDictionary = HightlightModule.GetHightlight(p);
                        }
                    }

                }

                // A new left click on a hit tile sends exactly one request, chosen by the current
                // mode; the tile's X and Z become the request point's X and Y.
                if ((mouseState.LeftButton == ButtonState.Pressed && prevMouseState.LeftButton == ButtonState.Released) && index > -1)
                {
                    Point point = new Point(xnaTileArr[index].X, xnaTileArr[index].Z);
                    if (actualMouseAction == MouseActionType.MOVE)
                    {
                        serverLogic.Write(new MoveRequest(point));
                       
                        
                    }

                    if(actualMouseAction == MouseActionType.TARGET)
                    {
                        serverLogic.Write(new UseSkillRequest(TargetSkillNumber, point));
                       
                    }

                }

            }


            // Stored for the next pass's released-to-pressed checks.
            prevMouseState = mouseState;
            prevMouseTile = mouseOnTile;
        }

        private bool IsMouseOnUI(int posX, int posY)
        {
            return ui.IsMouseOnUI(posX, posY);
        }

        public float getCameraPositionX()
        {
            return cameraPosition.X;
        }

        public float getCameraPositionZ()
        {
            return cameraPosition.Z;
        }

        /// <summary>
        /// Returns the live list, not a copy, so IDs added to it during the hero update pass are
        /// removed at the end of Update.
        /// </summary>
        public List<int> getOutModel()
        {
            return outModel;
        }

        public EffectPool getEffectPool()
        {
            return effectPool;
        }

        public GameInformation getGameInformation()
        {
            return gameInformation;
        }

        /// <summary>
        /// Update is skipped entirely when disabled. Without a connection only Escape is checked.
        /// Otherwise the ping counter advances even when the screen is not Active, and base.Update
        /// is always told the screen is not covered.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if(!enabled)
            {
                return;
            }

            if (!iscorrectRemoteInit)
            {

                checkEscape();
                return;
            }

            pingServer();

            base.Update(gameTime, otherScreenHasFocus, false);

            

            if (ScreenState == ScreenState.Active)
            {

                Update(gameTime);
                renderer.Update(gameTime);
            }

        }

        /// <summary>
        /// Counts Update calls since the last ping.
        /// </summary>
        private int pingcount = 0;
       
        /// <summary>
        /// Sends a Ping every 600 calls, then resets; at XNA's default fixed step of 60 updates per
        /// second that is about every 10 seconds.
        /// </summary>
        private void pingServer()
        {
            pingcount++;

            if (pingcount == 10 * 60)
            {
                serverLogic.Write(new Ping());
                pingcount = 0;
            }
        }

        /// <summary>
        /// Per-frame game step: apply queued commands, handle input, move the camera, rebuild the
        /// view matrix, then update heroes and drop those listed in outModel.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            
            lock (serverLogic.LOCK)
            {


                // Always executes the head command, then keeps going only while the next one is
                // not a system command. At most one system command runs per frame, and only as the
                // head: the queue [sysA, B, C, sysD, E] takes two frames, A B C and then D E.
                if (sepulcherCommandQueue.Count > 0)
                {
                    executeCommand(this.sepulcherCommandQueue.Dequeue());

                   while (sepulcherCommandQueue.Count > 0 && sepulcherCommandQueue.First().SystemCommand == false)
                    {
                        executeCommand(this.sepulcherCommandQueue.Dequeue());
                    }
                }
                
            }
            CheckMouseClick();

            KeyboardState ks = Keyboard.GetState();
            // Enter, Q to T and F8 fire only on the frame the key goes down, by comparing against
            // previousKeyboardState; Space, PageDown and the arrow keys act on every frame they
            // are held.
            if (ks.IsKeyDown(Keys.Enter) && previousKeyboardState.IsKeyUp(Keys.Enter))
            {
                endTurn();
            }

            if (ks.IsKeyDown(Keys.Space))
            {
                centerCamera(actualHeroe.ID);
            }

            if (ks.IsKeyDown(Keys.Q) && previousKeyboardState.IsKeyUp(Keys.Q))
            {
                wantUseSkill(SkillNumber.ONE);
            }

            if (ks.IsKeyDown(Keys.W) && previousKeyboardState.IsKeyUp(Keys.W))
            {
                wantUseSkill(SkillNumber.TWO);
            }

            if (ks.IsKeyDown(Keys.E) && previousKeyboardState.IsKeyUp(Keys.E))
            {
                wantUseSkill(SkillNumber.THREE);
            }

            if (ks.IsKeyDown(Keys.R) && previousKeyboardState.IsKeyUp(Keys.R))
            {
                wantUseSkill(SkillNumber.FOUR);
            }

            if (ks.IsKeyDown(Keys.T) && previousKeyboardState.IsKeyUp(Keys.T))
            {
                wantUseSkill(SkillNumber.FIVE);
            }

            if (ks.IsKeyDown(Keys.F8) && previousKeyboardState.IsKeyUp(Keys.F8))
            {
                MusicPlayer.musicEnable = !MusicPlayer.musicEnable;
            }

           


            if(ks.IsKeyDown(Keys.PageDown))
            {
               // PageDown scales the camera's height 10% toward the ground (0) each frame, e.g.
               // Y 12 -> 10.8 -> 9.72, and brings its Z 10% nearer the look-at point. The look-at
               // point is not moved, so both distance and angle change.
               cameraPosition.Y *= 0.9f;
               cameraPosition.Z = cameraLookAt.Z + (cameraPosition.Z - cameraLookAt.Z) * 0.9f;
            }

            // Left and Right shift the camera and its look-at point together along world X by 0.5,
            // so the viewing angle is kept.
            if (ks.IsKeyDown(Keys.Left))
            {
                cameraPosition.X -= 0.5f;
                cameraLookAt.X -= 0.5f;
            }
            if(ks.IsKeyDown(Keys.Right))
            {
                cameraPosition.X += 0.5f;
                cameraLookAt.X += 0.5f;
            }
            if(ks.IsKeyDown(Keys.Up))
            {
                // Camera and look-at move together by the X and Z of viewMatrix.Forward; Y is
                // untouched, so height does not change.
                cameraPosition.X += this.viewMatrix.Forward.X;
                cameraPosition.Z += this.viewMatrix.Forward.Z;

                cameraLookAt.X += this.viewMatrix.Forward.X;
                cameraLookAt.Z += this.viewMatrix.Forward.Z;
            }

            if(ks.IsKeyDown(Keys.Down))
            {
                cameraPosition.X -= this.viewMatrix.Forward.X;
                cameraPosition.Z -= this.viewMatrix.Forward.Z;

                cameraLookAt.X -= this.viewMatrix.Forward.X;
                cameraLookAt.Z -= this.viewMatrix.Forward.Z;
            }

            // Rebuilt after all camera moves so that picking on the next pass and Draw in this
            // frame use the new camera.
            viewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.UnitY);
            previousKeyboardState = Keyboard.GetState();


            // Removal is done after the loop because changing xnaHeroeDictionary while its Values
            // are being enumerated would throw.
            outModel.Clear();


            foreach (XnaHeroe xh in xnaHeroeDictionary.Values)
            {
                xh.update(gameTime);
            }

            foreach (int ID in outModel)
            {
                xnaHeroeDictionary.Remove(ID);
            }
        }

        /// <summary>
        /// Only clears the flag; Update then does nothing, but Draw still renders.
        /// </summary>
        public override void Disable()
        {
            this.enabled = false;
        }

        public override void Enable()
        {
            this.enabled = true;
        }

        

        /// <summary>
        /// Used on the no-connection path. Escape is edge-triggered and opens an ExitGameScreen for
        /// both the UI screen and this screen.
        /// </summary>
        protected override void checkEscape()
        {
            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                if (previousKeyboardState.IsKeyUp(Keys.Escape))
                {
                    ScreenManager.AddScreen(new ExitGameScreen(null, new RenderScreen[] { ui, this }), null);
                }
            }

            previousKeyboardState = Keyboard.GetState();
        }

        /// <summary>
        /// The frustum is refreshed from the current view and projection before the map and heroes
        /// draw with it. LinearWrap on sampler 0 lets textures repeat, and the default depth state
        /// makes nearer geometry hide farther geometry.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (!iscorrectRemoteInit)
            {

                renderer.Draw(gameTime);
                return;
            }
           
            ScreenManager.GraphicsDevice.Clear(Color.Black);
            ScreenManager.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            ScreenManager.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            boundingFrustum.Matrix = viewMatrix * projectionMatrix;

            xnaMap.draw(cameraMatrix, viewMatrix, projectionMatrix, boundingFrustum);

            foreach (XnaHeroe xh in xnaHeroeDictionary.Values)
            {
                xh.Draw(boundingFrustum, viewMatrix, projectionMatrix);
            }

            base.Draw(gameTime);
        }

        public override void ExitScreen()
        {
           

            // Stops the server thread before the screen leaves. This also runs after a failed
            // connection, since serverLogic was created before RemoteInit.
            serverLogic.stopThread();
            base.ExitScreen();
        }
    }
}
