// Stand-in for the SmartFox 1.x client SmartFoxClientAPI.SmartFoxClient. It opens a real TCP
// connection to the address and port the game gives and speaks the stubs' line protocol
// (LineProtocol.cs) with the stand-in game server (stubs/GameServer). A reader thread queues the
// incoming events; they are raised through the static SFSEvent handlers only when the game calls
// ProcessEventQueue(), on the game's thread. Losing the socket queues onConnectionLost, and so
// does a Disconnect() by the game while connected (the connection is closed by the client).
// So that runs repeat, ProcessEventQueue() first waits (a few seconds at most) until a pending
// connect has finished and the server has answered (DONE) every line sent so far.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SmartFoxClientAPI.Data;

namespace SmartFoxClientAPI
{
    public class SmartFoxClient
    {
        const int ConnectTimeoutMs = 5000;
        const int SettleTimeoutMs = 3000;

        readonly object sync = new object();
        readonly Queue<Action> events = new Queue<Action>();
        TcpClient tcp;
        StreamWriter writer;
        int generation;
        bool connected;
        bool connecting;
        int outstanding;
        Room activeRoom;

        public SmartFoxClient()
        {
        }

        public void Connect(string ip, int port)
        {
            int gen;
            lock (sync)
            {
                CloseLocked();
                gen = ++generation;
                connecting = true;
            }
            Thread t = new Thread(() => Run(ip, port, gen));
            t.IsBackground = true;
            t.Name = "SmartFoxClient " + ip + ":" + port;
            t.Start();
        }

        public void Disconnect()
        {
            lock (sync)
            {
                bool wasConnected = connected;
                CloseLocked();
                generation++;
                if (wasConnected)
                {
                    events.Enqueue(() => Raise(() => SFSEvent.onConnectionLost, h => h()));
                }
                Monitor.PulseAll(sync);
            }
        }

        public bool IsConnected()
        {
            lock (sync)
            {
                return connected;
            }
        }

        public void Login(string zone, string name, string pwd)
        {
            Send(LineProtocol.Build("LOGIN", zone, name, pwd));
        }

        public void Logout()
        {
            Send(LineProtocol.Build("LOGOUT"));
        }

        public void AutoJoin()
        {
            Send(LineProtocol.Build("AUTOJOIN"));
        }

        public Room GetActiveRoom()
        {
            lock (sync)
            {
                return activeRoom;
            }
        }

        public void SendXtMessage(string xtName, string cmd, ICollection paramObj, string type)
        {
            List<string> fields = new List<string> { xtName, cmd, type };
            if (paramObj != null)
            {
                foreach (object o in paramObj)
                {
                    fields.Add(o == null ? string.Empty : o.ToString());
                }
            }
            Send(LineProtocol.Build("XT", fields.ToArray()));
        }

        public void ProcessEventQueue()
        {
            List<Action> ready = new List<Action>();
            lock (sync)
            {
                DateTime until = DateTime.UtcNow.AddMilliseconds(SettleTimeoutMs);
                while (connecting || (connected && outstanding > 0))
                {
                    int left = (int)(until - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                    {
                        // The other side does not answer every line: stop waiting for it.
                        outstanding = 0;
                        break;
                    }
                    Monitor.Wait(sync, left);
                }
                while (events.Count > 0)
                {
                    ready.Add(events.Dequeue());
                }
            }
            // Every queued event is raised even if a handler throws; the first exception is passed on
            // to the caller afterwards.
            Exception first = null;
            foreach (Action a in ready)
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    if (first == null) first = e;
                }
            }
            if (first != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(first).Throw();
            }
        }

        void Send(string line)
        {
            lock (sync)
            {
                if (!connected || writer == null)
                {
                    return;
                }
                try
                {
                    writer.Write(line + "\n");
                    writer.Flush();
                    outstanding++;
                }
                catch (Exception)
                {
                    // The reader thread notices the broken socket and queues onConnectionLost.
                }
            }
        }

        void CloseLocked()
        {
            connected = false;
            connecting = false;
            outstanding = 0;
            activeRoom = null;
            if (tcp != null)
            {
                try { tcp.Close(); } catch (Exception) { }
            }
            tcp = null;
            writer = null;
        }

        void Enqueue(int gen, Action a)
        {
            lock (sync)
            {
                if (gen == generation)
                {
                    events.Enqueue(a);
                    Monitor.PulseAll(sync);
                }
            }
        }

        void Run(string ip, int port, int gen)
        {
            TcpClient client = new TcpClient();
            client.NoDelay = true;
            try
            {
                if (!client.ConnectAsync(ip, port).Wait(ConnectTimeoutMs))
                {
                    throw new IOException("connect timed out");
                }
            }
            catch (Exception e)
            {
                client.Close();
                Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
                lock (sync)
                {
                    if (gen != generation) return;
                    connecting = false;
                }
                Enqueue(gen, () => Raise(() => SFSEvent.onConnection, h => h(false, inner.Message)));
                return;
            }

            StreamReader reader;
            lock (sync)
            {
                if (gen != generation)
                {
                    client.Close();
                    return;
                }
                tcp = client;
                NetworkStream stream = client.GetStream();
                writer = new StreamWriter(stream, new UTF8Encoding(false));
                reader = new StreamReader(stream, new UTF8Encoding(false));
                connected = true;
                connecting = false;
                events.Enqueue(() => Raise(() => SFSEvent.onConnection, h => h(true, string.Empty)));
                Monitor.PulseAll(sync);
            }

            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Handle(gen, line);
                }
            }
            catch (Exception)
            {
            }

            lock (sync)
            {
                if (gen != generation)
                {
                    return;
                }
                CloseLocked();
                events.Enqueue(() => Raise(() => SFSEvent.onConnectionLost, h => h()));
                Monitor.PulseAll(sync);
            }
        }

        void Handle(int gen, string line)
        {
            List<string> f;
            string verb = LineProtocol.Parse(line, out f);
            switch (verb)
            {
                case "DONE":
                    lock (sync)
                    {
                        if (gen == generation && outstanding > 0)
                        {
                            outstanding--;
                        }
                        Monitor.PulseAll(sync);
                    }
                    break;
                case "LOGIN":
                    Enqueue(gen, () => Raise(() => SFSEvent.onLogin, h => h(f[0] == "1", f[1], f[2])));
                    break;
                case "LOGOUT":
                    lock (sync)
                    {
                        if (gen == generation) activeRoom = null;
                    }
                    Enqueue(gen, () => Raise(() => SFSEvent.onLogout, h => h()));
                    break;
                case "XT":
                    {
                        string type = f[0];
                        object data = f[1];
                        Enqueue(gen, () => Raise(() => SFSEvent.onExtensionResponse, h => h(data, type)));
                    }
                    break;
                case "JOIN":
                    {
                        Room room = new Room(int.Parse(f[0]), f[1]);
                        lock (sync)
                        {
                            if (gen == generation) activeRoom = room;
                        }
                        Enqueue(gen, () => Raise(() => SFSEvent.onJoinRoom, h => h(room)));
                    }
                    break;
                case "ROOMLIST":
                    {
                        Hashtable list = new Hashtable();
                        for (int i = 0; i + 1 < f.Count; i += 2)
                        {
                            int id = int.Parse(f[i]);
                            list[id] = new Room(id, f[i + 1]);
                        }
                        Enqueue(gen, () => Raise(() => SFSEvent.onRoomListUpdate, h => h(list)));
                    }
                    break;
                case "USERCOUNT":
                    {
                        Room room = new Room(int.Parse(f[0]), f[1]);
                        Enqueue(gen, () => Raise(() => SFSEvent.onUserCountChange, h => h(room)));
                    }
                    break;
                case "DEBUG":
                    Enqueue(gen, () => Raise(() => SFSEvent.onDebugMessage, h => h(f[0])));
                    break;
                case "PUBMSG":
                    {
                        User sender = new User(int.Parse(f[2]), f[3]);
                        for (int i = 4; i + 1 < f.Count; i += 2)
                        {
                            sender.variables[f[i]] = f[i + 1];
                        }
                        int roomId = int.Parse(f[0]);
                        string text = f[1];
                        Enqueue(gen, () => Raise(() => SFSEvent.onPublicMessage, h => h(text, sender, roomId)));
                    }
                    break;
            }
        }

        // The handler is read when the event is raised, so the one assigned last receives it.
        static void Raise<T>(Func<T> handler, Action<T> call) where T : class
        {
            T h = handler();
            if (h != null)
            {
                call(h);
            }
        }
    }
}
