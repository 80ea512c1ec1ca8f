/*
 * Connects to the game server over TCP, joins a room and then feeds incoming server commands to
 * the game on a background thread. RemoteInit reads the server address and player details from the
 * game's GameInformation. It sends an InitCommand, waits for a PlayerCommand reply carrying the
 * assigned player ID, then starts readThread. readThread deserializes commands until stopped and
 * queues each one into the game under LOCK. Skill highlight commands are followed on the stream by
 * their tiles, which are read before the command is queued. stopThread sets the stop flag and
 * closes the stream, and Write sends on the same stream.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.Serialization;
using SepulcherCommon.SystemCommands;
using Sepulcher.XNA;
using SepulcherCommon;
using Sepulcher.ClientSide.Information;
using Sepulcher.ClientSide.Information.HeroeTypes;
using Sepulcher.ClientSide.GameLogic;
using SepulcherCommon.GameCommands;
using SepulcherCommon.Modules;

namespace Sepulcher.BussinesTier
{
    class ServerLogic : IStopable
    {
        private ICommandAble xnaGame;
        private NetworkStream stream;
        private IFormatter formatter;
        /// <summary>
        /// Volatile so that the reader thread sees a stop requested from another thread.
        /// </summary>
        public volatile bool shouldStop = false;
        public int PlayerID = 0;
        /// <summary>
        /// Public monitor, so other code can lock the same object when it touches what is guarded
        /// here.
        /// </summary>
        public Object LOCK = new Object();


        public ServerLogic(ICommandAble gameLogic)
        {
            this.xnaGame = gameLogic;
        }

        public Boolean RemoteInit()
        {
            TcpClient client = new TcpClient();
            try
            {
                GameInformation GI = xnaGame.getGameInformation();
                client.Connect(GI.ServerIP, GI.Port);
                Console.WriteLine("Client Socket Program - Server Connected ...");
                stream = client.GetStream();
                formatter = FormatterFactory.GetFormatter();
                
                InitCommand init = new InitCommand(GI.Player.Name, GI.RoomCode, GI.NumberOfPlayer, GI.Heroe.ModelType);
                formatter.Serialize(stream, init);
                stream.Flush();

                // This reply is read before the reader thread starts, so readThread cannot consume
                // it.
                PlayerCommand response = (PlayerCommand)formatter.Deserialize(stream);
                GI.PlayerID = response.PlayerID;

                Thread thread = new Thread(new ThreadStart(this.readThread));
                thread.Start();
                return true;
            }
            catch (Exception)
            {
                // If connecting, sending or reading the reply fails, the client is closed, no
                // reader thread starts, and the caller gets false.
                client.Close();
                return false;
            }
        }




        public void readThread()
        {
            while (!shouldStop)
            {
                try
                {
                    // Blocks until a whole command arrives. Closing the stream from stopThread
                    // makes this throw, and the catch then ends the thread.
                    SepulcherCommand command = (SepulcherCommand) formatter.Deserialize(stream);
                    if (command is SkillHightlightCommand)
                    {
                        // The highlight tiles come next on the stream, so they must be read here
                        // before the loop deserializes again.
                        fillModule((SkillHightlightCommand)command); 
                    }

                    lock (LOCK)
                    {
                        xnaGame.addCommand(command);
                    }

                }
                catch (Exception e)
                {
                    Console.Write(e.StackTrace);
                    stream.Close();
                    return;
                }
            }
            stream.Close();
        }

        private void fillModule(SkillHightlightCommand skillHightlightCommand)
        {
            HightlightModule.ClearHightlight();
            HightlightModule.ShapeType = skillHightlightCommand.ShapeType;
            HightlightModule.TargetColor = skillHightlightCommand.Colour;
            // With a Count of 3, three HightlightCommand objects are read straight after the outer
            // command.
            for (int i = 0; i < skillHightlightCommand.Count; i++)
            {
                HightlightCommand hightlight = (HightlightCommand)formatter.Deserialize(stream);
                lock (LOCK)
                { 
                    HightlightModule.JoinTile(hightlight.Point, hightlight.Colour);
                }
            }
        }

        /// <summary>
        /// Needs a successful RemoteInit first, because stream and formatter are set there. It does
        /// not take LOCK.
        /// </summary>
        internal void Write(SepulcherCommon.SepulcherCommand command)
        {
            formatter.Serialize(stream, command);
        }


        public void stopThread()
        {
            // Setting the flag first lets the loop end cleanly, and closing the stream wakes a
            // read that is blocked.
            shouldStop = true;
            if (stream != null)
            {
                stream.Close();
            }
        }
    }
}
