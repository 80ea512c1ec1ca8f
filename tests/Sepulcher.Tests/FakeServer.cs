using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using SepulcherCommon;
using SepulcherCommon.SystemCommands;

namespace Sepulcher.Tests
{
    /// <summary>
    /// The test's own end of the game's connection, on a loopback port: it answers the
    /// InitCommand with a PlayerCommand in the background (the game waits for it inside Activate),
    /// then the test sends commands and reads requests.
    /// </summary>
    sealed class FakeServer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly IFormatter formatter = FormatterFactory.GetFormatter();
        private readonly Task handshake;
        private TcpClient client;
        private NetworkStream stream;

        public InitCommand Init;

        public FakeServer(int playerID)
        {
            listener.Start();
            handshake = Task.Run(() =>
            {
                client = listener.AcceptTcpClient();
                stream = client.GetStream();
                stream.ReadTimeout = 5000;
                Init = (InitCommand)formatter.Deserialize(stream);
                formatter.Serialize(stream, new PlayerCommand(playerID));
            });
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Send(params SepulcherCommand[] commands)
        {
            handshake.Wait();
            foreach (SepulcherCommand command in commands)
            {
                formatter.Serialize(stream, command);
            }
        }

        /// <summary>
        /// The next request of the type, skipping others; throws after five seconds of silence.
        /// </summary>
        public T Receive<T>() where T : SepulcherCommand
        {
            handshake.Wait();
            while (true)
            {
                if (formatter.Deserialize(stream) is T command)
                {
                    return command;
                }
            }
        }

        /// <summary>
        /// Whether the game has closed its end of the connection.
        /// </summary>
        public bool Closed()
        {
            handshake.Wait();
            try
            {
                return stream.Read(new byte[1], 0, 1) == 0;
            }
            catch (System.IO.IOException)
            {
                return true;
            }
        }

        public void Dispose()
        {
            client?.Close();
            listener.Stop();
        }
    }
}
