// A plain stand-in for the Sepulcher game server, which is not part of this project: it lets the
// client connect and play. It listens on 127.0.0.1:3322, keeps a small state for each room (a
// 12x12 room of tiles around (100, 100), each player's hero and one zombie) and answers the
// client's requests from that state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading;
using SepulcherCommon;
using SepulcherCommon.Enums;
using SepulcherCommon.GameCommands;
using SepulcherCommon.Requests;
using SepulcherCommon.SystemCommands;
using SepulcherCommons.Structures;

namespace SepulcherServer
{
    class Creature
    {
        public int ID;
        public string Name;
        public ModelType Type;
        public Point Point;
        public int PlayerID;
        public int Heal = 10, Armor = 5, Steps = 5, Actions = 2;
    }

    class Client
    {
        public int PlayerID;
        public string Name;
        public NetworkStream Stream;
        public IFormatter Formatter = FormatterFactory.GetFormatter();
        public Creature Heroe;
    }

    class Room
    {
        public Dictionary<Point, TileType> Tiles = new Dictionary<Point, TileType>();
        public List<Creature> Creatures = new List<Creature>();
        public List<Client> Clients = new List<Client>();
        public int NextModelID = 1;

        public Room()
        {
            TileType[] floor = { TileType.Classic, TileType.Classic2, TileType.Classic3, TileType.Muck1, TileType.Rune, TileType.Blood1 };
            for (int x = 94; x < 106; x++)
                for (int y = 94; y < 106; y++)
                    Tiles[new Point(x, y)] = x == 94 || y == 94 || x == 105 || y == 105 ? TileType.Wall : floor[(x * 7 + y * 3) % floor.Length];
            Creatures.Add(new Creature { ID = NextModelID++, Name = "Zombie", Type = ModelType.Zombie, Point = new Point(102, 97), Heal = 3, Steps = 1 });
        }
    }

    class Program
    {
        const int Port = 3322;
        static readonly object LOCK = new object();
        static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        static int nextPlayerID = 1;

        static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Console.WriteLine("Sepulcher server stand-in listening on 127.0.0.1:" + Port);
            while (true)
            {
                TcpClient tcp = listener.AcceptTcpClient();
                new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient tcp)
        {
            Client client = new Client { Stream = tcp.GetStream() };
            Room room = null;
            try
            {
                while (true)
                {
                    SepulcherCommand command = (SepulcherCommand)client.Formatter.Deserialize(client.Stream);
                    lock (LOCK)
                    {
                        if (command is InitCommand)
                            room = Join(client, (InitCommand)command);
                        else if (room != null)
                            Answer(room, client, command);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Client left: " + e.GetType().Name);
            }
            lock (LOCK)
            {
                if (room != null)
                {
                    room.Clients.Remove(client);
                    room.Creatures.Remove(client.Heroe);
                }
            }
            tcp.Close();
        }

        static Room Join(Client client, InitCommand init)
        {
            if (!rooms.TryGetValue(init.RoomCode, out Room room))
                rooms[init.RoomCode] = room = new Room();
            client.PlayerID = nextPlayerID++;
            client.Name = init.Name;
            Point start = room.Tiles.Keys.Where(p => Walkable(room, p)).OrderBy(p => Math.Abs(p.X - 99) + Math.Abs(p.Y - 101)).First();
            client.Heroe = new Creature { ID = room.NextModelID++, Name = init.Name, Type = init.ModelType, Point = start, PlayerID = client.PlayerID };
            room.Creatures.Add(client.Heroe);
            room.Clients.Add(client);
            Console.WriteLine(init.Name + " joined room " + init.RoomCode + " as player " + client.PlayerID);

            Send(client, new PlayerCommand(client.PlayerID));
            foreach (Client c in room.Clients)
                Send(client, new PlayerInformationCommand(c.Name, c.PlayerID));
            int tileID = 0;
            foreach (KeyValuePair<Point, TileType> tile in room.Tiles)
                Send(client, new NewTileCommand(tileID++, tile.Key, tile.Value));
            foreach (Creature creature in room.Creatures)
                Send(client, NewModel(creature));
            foreach (Client c in room.Clients.Where(c => c != client))
            {
                Send(c, new PlayerInformationCommand(client.Name, client.PlayerID));
                Send(c, NewModel(client.Heroe));
            }
            SendAttributes(client);
            SendWalkable(room, client);
            return room;
        }

        static void Answer(Room room, Client client, SepulcherCommand command)
        {
            Creature heroe = client.Heroe;
            switch (command.Type)
            {
                case SepulcherCommandType.MOVEREQUEST:
                    Send(client, new ClearHightlightCommand());
                    List<Point> path = FindPath(room, heroe.Point, ((MoveRequest)command).Point, heroe.Steps);
                    if (path != null)
                    {
                        // The client stacks the tiles, so the last tile of the walk goes first.
                        for (int i = path.Count - 1; i >= 0; i--)
                            Broadcast(room, new MoveCommand(heroe.ID, path[i]));
                        heroe.Point = path[path.Count - 1];
                        heroe.Steps -= path.Count;
                        SendAttributes(client);
                    }
                    SendWalkable(room, client);
                    break;
                case SepulcherCommandType.USESKILLREQUEST:
                    UseSkillRequest use = (UseSkillRequest)command;
                    Console.WriteLine(client.Name + " uses skill " + use.SkillNumber + " on " + use.Point + " from " + heroe.Point);
                    if (use.Point == null)
                        SendSkillReach(room, client, use.SkillNumber);
                    else
                        UseSkill(room, client, use.SkillNumber, use.Point);
                    break;
                case SepulcherCommandType.ENDTURNREQUEST:
                    Creature zombie = room.Creatures.FirstOrDefault(c => c.Type == ModelType.Zombie);
                    if (zombie != null)
                        ZombieTurn(room, zombie, heroe);
                    heroe.Steps = 5;
                    heroe.Actions = 2;
                    SendAttributes(client);
                    Send(client, new ClearHightlightCommand());
                    SendWalkable(room, client);
                    break;
            }
        }

        static void UseSkill(Room room, Client client, SkillNumber skill, Point target)
        {
            Creature heroe = client.Heroe;
            Send(client, new ClearHightlightCommand());
            if (heroe.Actions > 0 && InReach(room, heroe, target))
            {
                if (skill == SkillNumber.THREE)
                {
                    if (Walkable(room, target))
                    {
                        heroe.Point = target;
                        Broadcast(room, new PutModelOnPositionCommand(heroe.ID, target));
                        Broadcast(room, new EffectCommand(heroe.ID, EffectType.LIGHTING_BOLT));
                    }
                }
                else
                {
                    int damage = skill == SkillNumber.FIVE ? 2 : 1;
                    List<Point> shape = Shape(skill, target);
                    foreach (Creature hit in room.Creatures.Where(c => c != heroe && shape.Contains(c.Point)).ToList())
                        Hurt(room, hit, damage, SkillEffect(skill));
                }
                heroe.Actions--;
                SendAttributes(client);
            }
            SendWalkable(room, client);
        }

        static void ZombieTurn(Room room, Creature zombie, Creature heroe)
        {
            if (Distance(zombie.Point, heroe.Point) > 1)
            {
                Point step = Neighbours(zombie.Point).Where(p => Walkable(room, p))
                    .OrderBy(p => Distance(p, heroe.Point)).FirstOrDefault();
                if (step != null && Distance(step, heroe.Point) < Distance(zombie.Point, heroe.Point))
                {
                    zombie.Point = step;
                    Broadcast(room, new MoveCommand(zombie.ID, step));
                }
            }
            if (Distance(zombie.Point, heroe.Point) == 1)
                Hurt(room, heroe, 1, EffectType.BITE);
        }

        static void Hurt(Room room, Creature creature, int damage, EffectType effect)
        {
            creature.Heal = Math.Max(0, creature.Heal - damage);
            Broadcast(room, new EffectCommand(creature.ID, effect));
            Broadcast(room, new FloatingTextCommand(creature.ID, FloatingTextType.DAMAGE, damage));
            Client owner = room.Clients.FirstOrDefault(c => c.Heroe == creature);
            if (owner != null)
                SendAttributes(owner);
            else if (creature.Heal == 0)
            {
                room.Creatures.Remove(creature);
                Broadcast(room, new KillCreatureCommand(creature.ID));
            }
        }

        static void SendSkillReach(Room room, Client client, SkillNumber skill)
        {
            List<Point> reach = room.Tiles.Keys.Where(p => InReach(room, client.Heroe, p)).ToList();
            Send(client, new SkillHightlightCommand(ShapeOf(skill), skill == SkillNumber.THREE ? Colour.BLUE : Colour.RED, reach.Count));
            foreach (Point p in reach)
                Send(client, new HightlightCommand(p, Colour.PURPLE));
        }

        static void SendWalkable(Room room, Client client)
        {
            foreach (Point p in Walks(room, client.Heroe.Point, client.Heroe.Steps).Keys.Where(p => !p.Equals(client.Heroe.Point)))
                Send(client, new HightlightCommand(p, Colour.GREEN));
        }

        static void SendAttributes(Client client)
        {
            Creature h = client.Heroe;
            Send(client, new AttributesCommand(h.Heal, h.Armor, h.Steps, h.Actions));
        }

        static NewModelCommand NewModel(Creature c)
        {
            return new NewModelCommand(c.ID, c.Name, c.Type, c.Point, c.PlayerID);
        }

        static EffectType SkillEffect(SkillNumber skill)
        {
            switch (skill)
            {
                case SkillNumber.ONE: return EffectType.LIGHTING_BOLT;
                case SkillNumber.TWO: return EffectType.FIRE;
                case SkillNumber.FOUR: return EffectType.SMITE;
                default: return EffectType.BLOOD;
            }
        }

        static ShapeType ShapeOf(SkillNumber skill)
        {
            return skill == SkillNumber.TWO || skill == SkillNumber.FIVE ? ShapeType.CROSS : ShapeType.SINGLE;
        }

        static List<Point> Shape(SkillNumber skill, Point target)
        {
            List<Point> shape = new List<Point> { target };
            if (ShapeOf(skill) == ShapeType.CROSS)
                shape.AddRange(Neighbours(target));
            return shape;
        }

        static bool InReach(Room room, Creature heroe, Point p)
        {
            return room.Tiles.ContainsKey(p) && room.Tiles[p] != TileType.Wall && !p.Equals(heroe.Point) && Distance(heroe.Point, p) <= 5;
        }

        static bool Walkable(Room room, Point p)
        {
            return room.Tiles.TryGetValue(p, out TileType t) && t != TileType.Wall && !room.Creatures.Any(c => c.Point.Equals(p));
        }

        /// <summary>
        /// The path to the goal over free tiles, leaving out the start, or null when the goal is
        /// not within maxSteps.
        /// </summary>
        static List<Point> FindPath(Room room, Point from, Point to, int maxSteps)
        {
            Dictionary<Point, Point> cameFrom = Walks(room, from, maxSteps);
            if (to.Equals(from) || !cameFrom.ContainsKey(to))
                return null;
            List<Point> path = new List<Point>();
            for (Point q = to; !q.Equals(from); q = cameFrom[q])
                path.Insert(0, q);
            return path;
        }

        /// <summary>
        /// Breadth-first search over free tiles up to maxSteps from the start: each tile reached,
        /// with the tile it was reached from (null for the start).
        /// </summary>
        static Dictionary<Point, Point> Walks(Room room, Point from, int maxSteps)
        {
            Dictionary<Point, Point> cameFrom = new Dictionary<Point, Point> { { from, null } };
            Queue<Point> open = new Queue<Point>();
            open.Enqueue(from);
            for (int step = 0; step < maxSteps && open.Count > 0; step++)
            {
                Queue<Point> next = new Queue<Point>();
                foreach (Point p in open)
                    foreach (Point n in Neighbours(p).Where(n => !cameFrom.ContainsKey(n) && Walkable(room, n)))
                    {
                        cameFrom[n] = p;
                        next.Enqueue(n);
                    }
                open = next;
            }
            return cameFrom;
        }

        static IEnumerable<Point> Neighbours(Point p)
        {
            yield return new Point(p.X + 1, p.Y);
            yield return new Point(p.X - 1, p.Y);
            yield return new Point(p.X, p.Y + 1);
            yield return new Point(p.X, p.Y - 1);
        }

        static int Distance(Point a, Point b)
        {
            return Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y);
        }

        static void Broadcast(Room room, SepulcherCommand command)
        {
            foreach (Client c in room.Clients)
                Send(c, command);
        }

        static void Send(Client client, SepulcherCommand command)
        {
            try
            {
                client.Formatter.Serialize(client.Stream, command);
            }
            catch (Exception)
            {
                // A client that went away is dropped by its own reading thread.
            }
        }
    }
}
