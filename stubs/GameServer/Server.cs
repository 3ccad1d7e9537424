// Stand-in game server: listeners, connections (sessions) and the line protocol of the SmartFox
// client stand-in (stubs/SmartFoxClientAPI/LineProtocol.cs). All handling runs under one lock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SmartFoxClientAPI;

namespace GameServer
{
    public class Options
    {
        public int LobbyPort = 9345;
        public int RoomPortBase = -1;      // -1: lobby port + 1, 0: any free port
        public string AccountsPath;
        public int BotDelayMs = 800;
        public int Seed = -1;              // -1: a random deal each time
        public int WebPort = 9380;         // the web pages (Web.cs)
        public string AppVersion = "1.1";  // the version check's answer
        public bool MatchRoom;             // the room list also names the one-round match room
    }

    /// <summary>What a listener does with its connections (the lobby or one room server).</summary>
    public interface IEndpoint
    {
        string Name { get; }
        void OnLogin(Session s, string zone, string name, string pwd);
        void OnLogout(Session s);
        void OnAutoJoin(Session s);
        void OnXt(Session s, int mainId, int assistantId, byte[] body);
        void OnClose(Session s);
    }

    public class Session
    {
        static int nextId;
        public readonly int Id = Interlocked.Increment(ref nextId);
        public TcpClient Tcp;
        public IEndpoint Endpoint;
        public Account Account;
        public bool Closed;
        public Desk Desk;
        public int Station = -1;
        public DateTime LastActive = DateTime.UtcNow;
        public int Heartbeats;             // 200/227 received (they are not logged)
        StreamWriter writer;

        public Session(TcpClient tcp, IEndpoint endpoint)
        {
            Tcp = tcp;
            Endpoint = endpoint;
            writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false));
        }

        public string Who
        {
            get { return Endpoint.Name + "#" + Id + (Account != null ? "(" + Account.Name + ")" : string.Empty); }
        }

        /// <summary>True while the peer has not closed its end (a close is seen at once on loopback).</summary>
        public bool PeerAlive()
        {
            try
            {
                return !Closed && !(Tcp.Client.Poll(0, SelectMode.SelectRead) && Tcp.Client.Available == 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void SendLine(string line)
        {
            lock (writer)
            {
                try
                {
                    writer.Write(line + "\n");
                    writer.Flush();
                }
                catch (Exception)
                {
                }
            }
        }

        public void Send(int mainId, int assistantId, byte[] body)
        {
            Server.Log("send " + Who + " " + mainId + "/" + assistantId + " " + Names.Of(mainId, assistantId) + " (" + (body == null ? 0 : body.Length) + " bytes)");
            SendLine(LineProtocol.Build("XT", "str", Wire.Frame(mainId, assistantId, body)));
        }

        public void Send(int mainId, int assistantId)
        {
            Send(mainId, assistantId, new byte[0]);
        }

        public void Send(int mainId, int assistantId, object body)
        {
            Send(mainId, assistantId, Wire.Pack(body));
        }

        public void Close()
        {
            Closed = true;
            try { Tcp.Close(); } catch (Exception) { }
        }
    }

    public class Server
    {
        public static readonly object Sync = new object();
        public static bool Quiet;
        public readonly Options Opt;
        public readonly Dictionary<string, Account> Accounts;
        public readonly List<Session> Sessions = new List<Session>();
        public readonly List<RoomServer> Rooms = new List<RoomServer>();
        public readonly Random Rng;
        public Lobby Lobby;
        public int LobbyPort;

        public Server(Options opt)
        {
            Opt = opt;
            Accounts = GameServer.Accounts.Load(opt.AccountsPath);
            Rng = opt.Seed >= 0 ? new Random(opt.Seed) : new Random();
        }

        public static void Log(string text)
        {
            if (!Quiet)
            {
                Console.WriteLine(text);
            }
        }

        public void Start()
        {
            Lobby = new Lobby(this);
            TcpListener lobbyListener = Listen(Opt.LobbyPort);
            LobbyPort = ((IPEndPoint)lobbyListener.LocalEndpoint).Port;
            int basePort = Opt.RoomPortBase < 0 ? LobbyPort + 1 : Opt.RoomPortBase;
            List<TcpListener> roomListeners = new List<TcpListener>();
            int i = 0;
            foreach (RoomDef def in RoomDef.All())
            {
                TcpListener l = Listen(basePort == 0 ? 0 : basePort + i);
                def.Port = ((IPEndPoint)l.LocalEndpoint).Port;
                RoomServer room = new RoomServer(this, def);
                Rooms.Add(room);
                roomListeners.Add(l);
                i++;
            }
            new Web(this).Start(Opt.WebPort);
            Accept(lobbyListener, Lobby);
            Console.WriteLine("LISTEN lobby 127.0.0.1 " + LobbyPort);
            for (int k = 0; k < Rooms.Count; k++)
            {
                Accept(roomListeners[k], Rooms[k]);
                Console.WriteLine("LISTEN room " + Rooms[k].Def.RoomId + " 127.0.0.1 " + Rooms[k].Def.Port + " " + Rooms[k].Def.Name);
            }
        }

        static TcpListener Listen(int port)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            return l;
        }

        void Accept(TcpListener listener, IEndpoint endpoint)
        {
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    c.NoDelay = true;
                    Session s = new Session(c, endpoint);
                    lock (Sync)
                    {
                        Sessions.Add(s);
                    }
                    Log("connect " + s.Who);
                    Thread r = new Thread(() => Read(s));
                    r.IsBackground = true;
                    r.Start();
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        void Read(Session s)
        {
            StreamReader reader = new StreamReader(s.Tcp.GetStream(), new UTF8Encoding(false));
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lock (Sync)
                    {
                        try
                        {
                            Handle(s, line);
                        }
                        catch (Exception e)
                        {
                            Log("error " + s.Who + ": " + e);
                        }
                    }
                    // Tells the client stand-in that every reply to this line has been sent.
                    s.SendLine("DONE");
                }
            }
            catch (Exception)
            {
            }
            lock (Sync)
            {
                s.Closed = true;
                Sessions.Remove(s);
                try
                {
                    s.Endpoint.OnClose(s);
                }
                catch (Exception e)
                {
                    Log("error " + s.Who + ": " + e);
                }
            }
            Log("disconnect " + s.Who);
            s.Close();
        }

        void Handle(Session s, string line)
        {
            List<string> f;
            string verb = LineProtocol.Parse(line, out f);
            s.LastActive = DateTime.UtcNow;
            switch (verb)
            {
                case "LOGIN":
                    Log("login " + s.Who + " zone=" + f[0] + " name=" + f[1]);
                    s.Endpoint.OnLogin(s, f[0], f[1], f[2]);
                    break;
                case "LOGOUT":
                    Log("logout " + s.Who);
                    s.Endpoint.OnLogout(s);
                    s.SendLine(LineProtocol.Build("LOGOUT"));
                    break;
                case "AUTOJOIN":
                    s.Endpoint.OnAutoJoin(s);
                    break;
                case "XT":
                    {
                        int mainId, assistantId;
                        byte[] body;
                        if (!Wire.Unframe(f[1], out mainId, out assistantId, out body))
                        {
                            Log("recv " + s.Who + " unreadable extension message: " + f[1]);
                            break;
                        }
                        if (!(mainId == 200 && assistantId == 227))
                        {
                            Log("recv " + s.Who + " " + mainId + "/" + assistantId + " (" + body.Length + " bytes)");
                        }
                        else
                        {
                            s.Heartbeats++;
                        }
                        s.Endpoint.OnXt(s, mainId, assistantId, body);
                    }
                    break;
                default:
                    Log("recv " + s.Who + " unknown line: " + line);
                    break;
            }
        }

        /// <summary>Logged-in sessions of an account (or of everyone), newest last.</summary>
        public List<Session> LoggedIn(string account)
        {
            List<Session> list = new List<Session>();
            foreach (Session s in Sessions)
            {
                if (s.Account != null && !s.Closed && (account == null || s.Account.Name == account))
                {
                    list.Add(s);
                }
            }
            return list;
        }

        /// <summary>Checks the login of an account; sends the game's error reply and returns null if it fails.</summary>
        public Account CheckLogin(Session s, string name, string pwd)
        {
            Account a;
            if (!Accounts.TryGetValue(name ?? string.Empty, out a))
            {
                Log("login " + s.Who + " unknown account " + name);
                s.Send(200, (int)MessageID.AssistantID.AccountNotExist);
                return null;
            }
            if (!a.PasswordMatches(pwd))
            {
                Log("login " + s.Who + " wrong password for " + name);
                s.Send(200, (int)MessageID.AssistantID.PasswordWrong);
                return null;
            }
            foreach (Session other in LoggedIn(name))
            {
                if (other != s && other.Endpoint == s.Endpoint)
                {
                    if (other.PeerAlive())
                    {
                        Log("login " + s.Who + " " + name + " is already logged in here (" + other.Who + ")");
                        s.Send(200, (int)MessageID.AssistantID.RepeatLogin);
                        return null;
                    }
                    other.Closed = true;
                }
            }
            return a;
        }
    }
}
