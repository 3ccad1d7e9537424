// Stand-in game server (console program). Not a real game server: it answers the session flow of
// the game's client (lobby, rooms, desk, a dealt hand) over the stubs' line protocol so the client's
// own code runs, and pushes any other message when its console is told to.
//
// Start: GameServer [PORT] [--port PORT] [--room-port-base PORT] [--accounts FILE] [--bot-delay MS] [--seed N] [--web-port PORT] [--app-version V] [--match-room] [--quiet]
//   PORT            lobby port on 127.0.0.1 (default 9345; 0 picks a free one)
//   --room-port-base rooms listen on PORT, PORT+1, ... (default: lobby port + 1; 0 picks free ones)
//   --accounts      accounts file (default accounts.txt beside the program)
//   --bot-delay     milliseconds between stand-in players' steps (default 800; 0 = at once)
//   --seed          fixed shuffle seed, so deals repeat
//   --web-port      port of the web pages the client calls (default 9380, as src/Config/UrlConfig.xml says)
//   --app-version   "major.minor" the version check answers (default 1.1, the client's own)
//   --match-room    the room list also names room 3, a one-round match room (isOneRound, bMatchRoom)
// It prints "LISTEN lobby 127.0.0.1 PORT" and "LISTEN room ID 127.0.0.1 PORT NAME" lines, then "READY".
// Console (stdin), one command a line:
//   send MAIN ASSISTANT STRUCT field=value ... [+ field=value ...]   to every logged-in player
//   sendto ACCOUNT MAIN ASSISTANT STRUCT field=value ...             to one player
//     STRUCT is a MessageStruct or YbmjDataClass struct name, or "-" for a header-only message;
//     "+" starts the next record of a list body; values with spaces go in double quotes.
//   fields STRUCT    list a struct's fields
//   deal TILES       the next hand: the player's 13 tiles then the next draws, hex, comma-separated
//   list             logged-in sessions
//   quit
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            Options opt = new Options();
            opt.AccountsPath = Path.Combine(AppContext.BaseDirectory, "accounts.txt");
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                string next = i + 1 < args.Length ? args[i + 1] : null;
                switch (a)
                {
                    case "--port": opt.LobbyPort = int.Parse(next); i++; break;
                    case "--room-port-base": opt.RoomPortBase = int.Parse(next); i++; break;
                    case "--accounts": opt.AccountsPath = next; i++; break;
                    case "--bot-delay": opt.BotDelayMs = int.Parse(next); i++; break;
                    case "--seed": opt.Seed = int.Parse(next); i++; break;
                    case "--web-port": opt.WebPort = int.Parse(next); i++; break;
                    case "--app-version": opt.AppVersion = next; i++; break;
                    case "--match-room": opt.MatchRoom = true; break;
                    case "--quiet": Server.Quiet = true; break;
                    default:
                        int port;
                        if (int.TryParse(a, out port))
                        {
                            opt.LobbyPort = port;
                            break;
                        }
                        Console.Error.WriteLine("unknown argument: " + a);
                        return 2;
                }
            }
            Server server = new Server(opt);
            server.Start();
            Console.WriteLine("READY");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line == "quit") return 0;
                try
                {
                    lock (Server.Sync)
                    {
                        Command(server, line);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
            // No console (stdin closed): keep serving until killed.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static void Command(Server server, string line)
        {
            List<string> t = Tokens(line);
            switch (t[0])
            {
                case "send":
                    Send(server, null, t.GetRange(1, t.Count - 1));
                    break;
                case "sendto":
                    Send(server, t[1], t.GetRange(2, t.Count - 2));
                    break;
                case "deal":
                    Desk.NextDeal = t[1];
                    break;
                case "fields":
                    Console.WriteLine(Wire.Describe(t[1]));
                    break;
                case "list":
                    foreach (Session s in server.LoggedIn(null))
                    {
                        Console.WriteLine(s.Who + (s.Desk != null ? " desk " + s.Desk.Id + " seat " + s.Station : string.Empty));
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + t[0]);
                    break;
            }
        }

        static void Send(Server server, string account, List<string> t)
        {
            int mainId = int.Parse(t[0]);
            int assistantId = int.Parse(t[1]);
            byte[] body = new byte[0];
            if (t.Count > 2 && t[2] != "-")
            {
                List<object> records = new List<object>();
                object cur = Wire.Make(t[2]);
                for (int i = 3; i < t.Count; i++)
                {
                    if (t[i] == "+")
                    {
                        records.Add(cur);
                        cur = Wire.Make(t[2]);
                        continue;
                    }
                    int eq = t[i].IndexOf('=');
                    if (eq <= 0) throw new ArgumentException("expected field=value: " + t[i]);
                    Wire.Set(cur, t[i].Substring(0, eq), t[i].Substring(eq + 1));
                }
                records.Add(cur);
                body = Wire.PackList(records);
            }
            // The newest logged-in session of each (or the named) account gets it.
            Dictionary<string, Session> targets = new Dictionary<string, Session>();
            foreach (Session s in server.LoggedIn(account))
            {
                targets[s.Account.Name] = s;
            }
            if (targets.Count == 0)
            {
                Console.WriteLine("nobody to send to");
                return;
            }
            foreach (Session s in targets.Values)
            {
                s.Send(mainId, assistantId, body);
            }
        }

        static List<string> Tokens(string line)
        {
            List<string> list = new List<string>();
            StringBuilder cur = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line)
            {
                if (c == '"') { quoted = !quoted; any = true; continue; }
                if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any) list.Add(cur.ToString());
                    cur.Clear();
                    any = false;
                    continue;
                }
                cur.Append(c);
                any = true;
            }
            if (any) list.Add(cur.ToString());
            return list;
        }
    }
}
