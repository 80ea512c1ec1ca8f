/*
 * Turns network commands into drawable XNA objects: model commands become heroes and tile commands
 * become map tiles. The two static dictionaries supply the model and texture for each command's
 * type. They must be filled before the command-based methods are called, or the lookups fail.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using SepulcherCommon.Enums;
using Microsoft.Xna.Framework;
using SepulcherCommon.GameCommands;
using SepulcherCommons.Structures;

namespace Sepulcher.XNA {
    class Convertor {

        public static Dictionary<TileType, Texture2D> textureDictionary;
        public static Dictionary<ModelType, Model> modelDictionary;



        public static XnaHeroe heroeToXNAHeroe(IXnaGame game, Vector3 position) {
            return new XnaHeroe(game) { position = position};
        }

        public static XnaHeroe heroeToXNAHeroe(IXnaGame game,GraphicsDevice graphics, SpriteFont font, NewModelCommand command) {
            XnaHeroe xnamodel = new XnaHeroe(game, graphics, command.Name, font);
            xnamodel.ID = command.ID;
            // The dictionary indexer throws KeyNotFoundException when no model is registered for
            // the command's type.
            xnamodel.setModel(modelDictionary[command.Type], command.Type);
			// The command's 2D point maps onto the ground plane, with Point.X on the world X axis
			// and Point.Y on the world Z axis at height 0: point (3, 5) becomes (3, 0, 5).
			xnamodel.position.X = command.Point.X;
			xnamodel.position.Y = 0f;
			xnamodel.position.Z = command.Point.Y;

            return xnamodel;
        }

        public static XnaTile mapToXNATile(NewTileCommand command,GraphicsDevice graphics) {

			// The tile's texture comes from textureDictionary by tile type, and a missing type
			// throws just as with models.
			XnaTile xnaTile = new XnaTile(command.Point.X, command.Point.Y, textureDictionary[command.TileType], graphics, command.ID);
			return xnaTile;
        }



    }
}
