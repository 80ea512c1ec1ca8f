/*
 * System command carrying a name, a room code, a NumberOfPlayer held in one byte (so 0 to 255),
 * and the chosen hero's ModelType; it is built with SystemCommand true.
 */
using System;
using SepulcherCommon.Enums;

namespace SepulcherCommon.SystemCommands
{
    [Serializable]
    public class InitCommand : SepulcherCommand
    {
        public string Name { get; set; }
        public string RoomCode { get; set; }
        public byte NumberOfPlayer { get; set; }
        public ModelType ModelType { get; set; }

        public InitCommand(string name, string roomCode, byte numberOfPlayer, ModelType modelType)
            : base(SepulcherCommandType.INIT, true)
        {
            Name = name;
            RoomCode = roomCode;
            NumberOfPlayer = numberOfPlayer;
            ModelType = modelType;
        }
    }
}
