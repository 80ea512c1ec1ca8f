/*
 * Holds a player's name, numeric ID and chat colour; the one-argument constructor sets the ID to
 * 0.
 */
using Microsoft.Xna.Framework;

namespace Sepulcher.ClientSide.Information.HeroeTypes {
	class Player {

		public Microsoft.Xna.Framework.Color ChatColor { get; set; }
		public string Name { get;  set; }
        public int ID { get; set; }

		public Player(string name)
			: this(name, 0) {
		}

		public Player(string name, int id) {
			Name = name;
            ID = id;
		}
	}
}
