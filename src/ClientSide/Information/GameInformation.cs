using Sepulcher.ClientSide.Information.HeroeTypes;

namespace Sepulcher.ClientSide.Information
{
    /// <summary>
    /// What the lobby form chose for the game to join, and the player ID the server gave.
    /// </summary>
    class GameInformation
    {
        public int Port { get; set; }
        public string ServerIP { get; set; }
        public string RoomCode { get; set; }
        public byte NumberOfPlayer { get; set; }
        public Heroe Heroe { get; set; }
        public Player Player { get; set; }
        public int PlayerID { get; set; }
    }
}
