/*
 * Holds a hero's four stats (lives, armor, speed and actions), all set by the constructor and
 * changeable afterwards.
 */
namespace Sepulcher.ClientSide.Information {
	public class HeroeAttributes {

		public int Lifes { get; set; }
		public int Armor { get; set; }
		public int Speed { get; set; }
		public int Actions { get; set; }

		public HeroeAttributes(int lifes, int armor, int speed, int actions) {
			Armor = armor;
			Lifes = lifes;
			Speed = speed;
		    Actions = actions;
		}
	}
}
