using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using SepulcherCommon;
using SepulcherCommon.GameCommands;
using SepulcherCommons.Structures;
using Xunit;

namespace Sepulcher.Tests
{
    public class FormatterTests
    {
        [Fact]
        public void ACommandCrossesASocketAndItsPointFindsItsTile()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (TcpClient sender = new TcpClient())
            {
                sender.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (TcpClient receiver = listener.AcceptTcpClient())
                {
                    IFormatter formatter = FormatterFactory.GetFormatter();
                    formatter.Serialize(sender.GetStream(), new MoveCommand(7, new Point(101, 99)));

                    SepulcherCommand received = (SepulcherCommand)formatter.Deserialize(receiver.GetStream());

                    Assert.Equal(SepulcherCommandType.MOVE, received.Type);
                    Dictionary<Point, string> tiles = new Dictionary<Point, string> { { new Point(101, 99), "tile" } };
                    Assert.Equal("tile", tiles[((MoveCommand)received).Point]);
                }
            }
            listener.Stop();
        }
    }
}
