// Stand-in game server: one desk (table) of a room. Empty seats are filled by stand-in players that
// are always ready; when all four are ready a hand starts, dealt from a shuffled set of the 136
// tiles the game uses (suit 0x10/0x20/0x30 ranks 1-9, winds 0x41-0x44, dragons 0x51-0x53). The
// player's discard is echoed and the stand-ins draw and discard (their drawn tile) in turn. Claims,
// wins and settlement are not decided here: the console's "send" command pushes those. A player who
// drops mid-hand keeps the seat (the hand waits at that seat's turn) and gets the hand back on reconnect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GameServer
{
    public class Seat
    {
        public Session Human;
        public int UserId;
        public string Account;
        public string Nick;
        public bool Boy;
        public int Coins;
        public bool Ready;
        // The player's connection dropped mid-hand: the seat is kept for a reconnect.
        public bool Away;

        public bool IsBot
        {
            get { return Human == null; }
        }

        public object PlayerRecord()
        {
            return RoomServer.Player(UserId, Account, Nick, Boy, Coins, 0);
        }
    }

    public class Desk
    {
        public readonly RoomServer Room;
        public readonly int Id;
        public readonly Seat[] Seats = new Seat[4];
        public bool Playing;
        /// <summary>The next hand's tiles for the first player, hex as the game writes them ("11,11,12,..."); used once.</summary>
        public static string NextDeal;

        List<byte> wall = new List<byte>();
        List<byte>[] hands = new List<byte>[4];
        List<byte>[] discards = new List<byte>[4];
        byte lastDiscard;
        int lastDiscarder;
        int dice;
        int dealer;
        int turn = -1;
        byte drawn;
        bool waitingStartRequest;
        int handNo;
        Timer timer;

        public Desk(RoomServer room, int id)
        {
            Room = room;
            Id = id;
        }

        public int FreeSeat()
        {
            for (int i = 0; i < 4; i++)
            {
                if (Seats[i] == null || Seats[i].IsBot) return i;
            }
            return -1;
        }

        public int HumanCount()
        {
            return Seats.Count(x => x != null && !x.IsBot);
        }

        IEnumerable<Session> Humans()
        {
            return Seats.Where(x => x != null && !x.IsBot).Select(x => x.Human).ToList();
        }

        void ToHumans(int mainId, int assistantId, object body)
        {
            byte[] b = Wire.Pack(body);
            foreach (Session h in Humans()) h.Send(mainId, assistantId, b);
        }

        /// <summary>The desk record; vacated seats are listed with state 0 so clients clear them.</summary>
        public object Info(Dictionary<int, int> vacated = null)
        {
            string players = string.Empty;
            for (int i = 0; i < 4; i++)
            {
                Seat s = Seats[i];
                if (s != null)
                {
                    int state = Playing ? (int)PlayerState.USER_PLAY_GAME : s.Ready ? (int)PlayerState.USER_ARGEE : (int)PlayerState.USER_SITTING;
                    players += i + "," + s.UserId + "," + state + ";";
                }
                else if (vacated != null && vacated.ContainsKey(i))
                {
                    players += i + "," + vacated[i] + "," + (int)PlayerState.USER_NO_STATE + ";";
                }
            }
            return Wire.Make("DeskInfo",
                "deskId", Id,
                "deskStatus", Playing ? 1 : 0,
                "deskPwd", 0,
                "moenylimi", 1,
                "userCount", Seats.Count(x => x != null),
                "bJiaBei", 0,
                "isGuiBin", 0,
                "deskPlayersInfo", players);
        }

        void BroadcastInfo(Dictionary<int, int> vacated = null)
        {
            Room.Broadcast(300, (int)RoomDeskID.RoomID.UpdateDeskData, Wire.Pack(Info(vacated)), null);
        }

        /// <summary>Seats the player and fills the other empty seats with ready stand-in players.</summary>
        public void Sit(Session s, int station)
        {
            Dictionary<int, int> vacated = new Dictionary<int, int>();
            if (Seats[station] != null && Seats[station].IsBot)
            {
                // A stand-in gives its seat up and moves to a free one below.
                vacated[station] = Seats[station].UserId;
            }
            Account a = s.Account;
            Seats[station] = new Seat { Human = s, UserId = a.UserId, Account = a.Name, Nick = a.NickName, Boy = a.Boy, Coins = a.Coins };
            s.Desk = this;
            s.Station = station;
            for (int i = 0; i < 4; i++)
            {
                if (Seats[i] == null)
                {
                    int id = 900000 + Room.Def.RoomId * 1000 + Id * 4 + i;
                    Seats[i] = new Seat { UserId = id, Account = "bot" + id, Nick = "陪玩" + (Id + 1) + "-" + (i + 1), Boy = i % 2 == 1, Coins = 100000, Ready = true };
                    vacated.Remove(i);
                    Room.Broadcast(300, (int)RoomDeskID.RoomID.UserEnterRoom, Wire.Pack(Seats[i].PlayerRecord()), null);
                }
            }
            Server.Log("desk " + Room.Name + "/" + Id + ": " + a.Name + " sits at seat " + station);
            BroadcastInfo(vacated);
        }

        /// <summary>The player (already seated) entered the table scene (301/51).</summary>
        public void Enter(Session s)
        {
            object config = Wire.Make("MaJiangSettingData",
                "beginTime", 20, "chuPaiTime", 15, "tingPaiTime", 15, "faPaiTime", 5, "fenZhangHuTime", 10,
                "canPeiPai", 0, "trusteeTime", 3, "lanPaiTime", 10, "cirleReadyTime", 20, "timeUpCount", 3,
                "diZhu", Room.Def.Coin, "escapeMoney", Room.Def.Coin * 10);
            s.Send(301, (int)RoomDeskID.DeskID.GetGameConfigData, config);
            // The player's own UserJoin makes the client seat everybody listed for this desk.
            object join = Wire.Make("UserAction", "deskID", Id, "station", s.Station);
            foreach (Session h in Humans())
            {
                h.Send(301, (int)RoomDeskID.DeskID.UserJoin, join);
            }
            for (int i = 0; i < 4; i++)
            {
                if (Seats[i] != null && Seats[i].Ready && i != s.Station)
                {
                    s.Send(301, (int)RoomDeskID.DeskID.UserReady, Wire.Make("UserAction", "deskID", Id, "station", i));
                }
            }
        }

        public void Ready(Session s)
        {
            Seat seat = Seats[s.Station];
            if (seat == null || seat.Human != s || Playing)
            {
                return;
            }
            seat.Ready = true;
            ToHumans(301, (int)RoomDeskID.DeskID.UserReady, Wire.Make("UserAction", "deskID", Id, "station", s.Station));
            if (Seats.All(x => x != null && x.Ready))
            {
                StartHand();
            }
            else
            {
                BroadcastInfo();
            }
        }

        /// <summary>The player leaves the desk (leave request, logout or lost connection).</summary>
        public void Remove(Session s)
        {
            int station = s.Station;
            s.Desk = null;
            s.Station = -1;
            if (station < 0 || Seats[station] == null || Seats[station].Human != s)
            {
                return;
            }
            Server.Log("desk " + Room.Name + "/" + Id + ": " + s.Account.Name + " leaves seat " + station);
            if (Playing)
            {
                EndHand();
            }
            Dictionary<int, int> vacated = new Dictionary<int, int>();
            vacated[station] = Seats[station].UserId;
            Seats[station] = null;
            object left = Wire.Make("UserAction", "deskID", Id, "station", station);
            foreach (Session h in Humans()) h.Send(301, (int)RoomDeskID.DeskID.UserLeave, left);
            List<Seat> bots = new List<Seat>();
            if (HumanCount() == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Seats[i] != null)
                    {
                        vacated[i] = Seats[i].UserId;
                        bots.Add(Seats[i]);
                        Seats[i] = null;
                    }
                }
            }
            BroadcastInfo(vacated);
            foreach (Seat b in bots)
            {
                Room.Broadcast(300, (int)RoomDeskID.RoomID.UserLeaveRoom, Wire.Pack(Wire.Make("RoomUserLeft", "userID", b.UserId)), null);
            }
        }

        /// <summary>Table chat (301/43) goes to the desk's players as RoomGeneralMsg under the sender's nickname.</summary>
        public void Chat(Session s, string msg)
        {
            ToHumans(301, (int)RoomDeskID.DeskID.RoomGeneralMsg, Wire.Make("ChatMessageResult", "loginname", s.Account.NickName, "msg", msg));
        }

        /// <summary>Auto-play on (1) or off (0) for the seat (301/55) is told to the desk; the client then plays its own turns.</summary>
        public void Trustee(Session s, int trustee)
        {
            ToHumans(301, (int)RoomDeskID.DeskID.TuoGuanAction, Wire.Make("TrusteeAction", "station", s.Station, "trustee", trustee));
        }

        /// <summary>The player's connection dropped: mid-hand the seat is kept (the hand waits at its turn).</summary>
        public bool Keep(Session s)
        {
            if (!Playing || s.Station < 0 || Seats[s.Station] == null || Seats[s.Station].Human != s)
            {
                return false;
            }
            Seats[s.Station].Away = true;
            Server.Log("desk " + Room.Name + "/" + Id + ": " + s.Account.Name + " dropped, seat " + s.Station + " kept");
            return true;
        }

        /// <summary>The seat kept for the account after a drop, or -1.</summary>
        public int KeptSeat(string account)
        {
            return Array.FindIndex(Seats, x => x != null && x.Away && x.Account == account);
        }

        /// <summary>The player logged in again: the kept seat is the new connection's.</summary>
        public void Return(Session s)
        {
            int station = KeptSeat(s.Account.Name);
            Session old = Seats[station].Human;
            old.Desk = null;
            old.Station = -1;
            Seats[station].Human = s;
            Seats[station].Away = false;
            s.Desk = this;
            s.Station = station;
            Server.Log("desk " + Room.Name + "/" + Id + ": " + s.Account.Name + " is back at seat " + station);
        }

        /// <summary>The reconnect request (301/52): the hand as the seat's player sees it (RecomeInfo), else RecomeFail.</summary>
        public void Recome(Session s)
        {
            if (!Playing)
            {
                s.Send(301, (int)RoomDeskID.DeskID.RecomeFail);
                return;
            }
            int station = s.Station;
            s.Send(301, (int)RoomDeskID.DeskID.RecomeInfo, Wire.Make("ReconnectInfo",
                "currenPlayIndex", turn < 0 ? (lastDiscarder + 1) % 4 : turn,
                "lastmj", lastDiscard,
                "gamestatus", (int)GameStatus.Gameing,
                "shaizi", dice,
                "leftnum", wall.Count,
                "zhuangIndex", dealer,
                "myDeskIndex", station,
                "eastIndex", dealer,
                "spcounts", string.Join(",", hands.Select(h => h.Count.ToString())),
                "istings", "0,0,0,0",
                "ispiaoting", "-1,-1,-1,-1",
                "mymjs", Tiles(hands[station]),
                // "seat:tile,tile|..." for discards; every seat listed in the melds, none laid here.
                "outmjs", string.Join("|", Enumerable.Range(0, 4).Select(i => i + ":" + Tiles(discards[i]))),
                "lanpais", "0:%1:%2:%3:"));
            if (waitingStartRequest && station == dealer)
            {
                // The dealing was not seen through: the first draw comes now.
                waitingStartRequest = false;
                Draw(dealer);
            }
        }

        static string Tiles(IEnumerable<byte> tiles)
        {
            return string.Join(",", tiles.Select(t => ((int)t).ToString()));
        }

        void StartHand()
        {
            handNo++;
            Playing = true;
            wall.Clear();
            foreach (int suit in new[] { 0x10, 0x20, 0x30 })
            {
                for (int n = 1; n <= 9; n++) for (int k = 0; k < 4; k++) wall.Add((byte)(suit + n));
            }
            for (int n = 1; n <= 4; n++) for (int k = 0; k < 4; k++) wall.Add((byte)(0x40 + n));
            for (int n = 1; n <= 3; n++) for (int k = 0; k < 4; k++) wall.Add((byte)(0x50 + n));
            Random rng = Room.Server.Rng;
            for (int i = wall.Count - 1; i > 0; i--)
            {
                int j = rng.Next(i + 1);
                byte t = wall[i]; wall[i] = wall[j]; wall[j] = t;
            }
            int first = Array.FindIndex(Seats, x => x != null && !x.IsBot);
            if (NextDeal != null)
            {
                // A chosen hand for the first player (tests): 13 tiles dealt to that seat, any more are the
                // next draws (that seat first, then the others in turn).
                List<byte> chosen = NextDeal.Split(',').Select(x => (byte)Convert.ToInt32(x.Trim(), 16)).ToList();
                NextDeal = null;
                foreach (byte t in chosen) wall.Remove(t);
                wall.InsertRange(first * 13, chosen.Take(13));
                wall.InsertRange(52, chosen.Skip(13));
            }
            for (int i = 0; i < 4; i++)
            {
                hands[i] = wall.GetRange(0, 13);
                discards[i] = new List<byte>();
                hands[i].Sort();
                wall.RemoveRange(0, 13);
            }
            // The dealer is the first player's seat, so the hand opens with the player's draw.
            dealer = first;
            dice = rng.Next(1, 7) + rng.Next(1, 7);
            Server.Log("desk " + Room.Name + "/" + Id + ": hand " + handNo + " starts, dealer seat " + dealer + ", dice " + dice + ", hand " + Tiles(hands[dealer]) + ", first draw " + wall[0]);
            BroadcastInfo();
            ToHumans(Ids.GameMain, (int)YbmjMessageID.ReceiveID.GameStart, Wire.Make("GameStart", "eastIndex", dealer));
            for (int i = 0; i < 4; i++)
            {
                if (!Seats[i].IsBot)
                {
                    Seats[i].Human.Send(Ids.GameMain, (int)YbmjMessageID.ReceiveID.SendCard,
                        Wire.Make("SendCard", "shaizi", dice, "zhuangjia", dealer, "lianCount", 0, "mymjs", Tiles(hands[i])));
                }
            }
            turn = dealer;
            if (Ids.GameStartRequest >= 0)
            {
                // The dealer's client asks for the first draw once its deal animation is done.
                waitingStartRequest = true;
            }
            else
            {
                Draw(dealer);
            }
        }

        void EndHand()
        {
            handNo++;
            Playing = false;
            waitingStartRequest = false;
            turn = -1;
            if (timer != null) timer.Dispose();
            timer = null;
            foreach (Seat s in Seats)
            {
                if (s != null && !s.IsBot) s.Ready = false;
            }
            foreach (Seat s in Seats.Where(x => x != null && x.Away).ToList())
            {
                Remove(s.Human);
            }
        }

        /// <summary>Runs a stand-in step after the configured delay (at once with delay 0).</summary>
        void Later(Action a)
        {
            int delay = Room.Server.Opt.BotDelayMs;
            if (delay <= 0)
            {
                a();
                return;
            }
            int hand = handNo;
            if (timer != null) timer.Dispose();
            timer = new Timer(_ =>
            {
                lock (Server.Sync)
                {
                    if (hand != handNo || !Playing) return;
                    try
                    {
                        a();
                    }
                    catch (Exception e)
                    {
                        Server.Log("error desk " + Room.Name + "/" + Id + ": " + e);
                    }
                }
            }, null, delay, Timeout.Infinite);
        }

        void Draw(int seat)
        {
            if (wall.Count == 0)
            {
                LiuJu();
                return;
            }
            turn = seat;
            drawn = wall[0];
            wall.RemoveAt(0);
            for (int i = 0; i < 4; i++)
            {
                Seat s = Seats[i];
                if (s.IsBot) continue;
                if (i == seat)
                {
                    s.Human.Send(Ids.GameMain, (int)YbmjMessageID.ReceiveID.MySendPai,
                        Wire.Make("SendPai", "num", drawn, "shouPai", Tiles(hands[seat])));
                }
                else
                {
                    s.Human.Send(Ids.GameMain, (int)YbmjMessageID.ReceiveID.OtherSendPai, Wire.Make("SendOtherPai", "num", seat));
                }
            }
            hands[seat].Add(drawn);
            if (wall.Count <= 3)
            {
                // The last tiles are dealt out (the client discards none of them): the next seat draws.
                Later(() => Draw((seat + 1) % 4));
                return;
            }
            if (Seats[seat].IsBot)
            {
                Later(() => Discard(seat, drawn));
            }
        }

        void Discard(int seat, byte tile)
        {
            hands[seat].Remove(tile);
            discards[seat].Add(tile);
            lastDiscard = tile;
            lastDiscarder = seat;
            hands[seat].Sort();
            ToHumans(Ids.GameMain, (int)YbmjMessageID.ReceiveID.ChuPai, Wire.Make("ChuPai", "mjNum", tile, "deskStation", seat));
            int next = (seat + 1) % 4;
            turn = -1;
            if (Seats[next].IsBot || Room.Server.Opt.BotDelayMs > 0)
            {
                Later(() => Draw(next));
            }
            else
            {
                Draw(next);
            }
        }

        void LiuJu()
        {
            Server.Log("desk " + Room.Name + "/" + Id + ": wall is empty, the hand ends drawn");
            object end = Wire.Make("LiuJuEnd",
                "mingGangNum", "0,0,0,0",
                "anGangNum", "0,0,0,0",
                "changePoint", "0,0,0,0",
                "changeWallet", string.Join(",", Seats.Select(x => x.Coins.ToString())),
                "anGangListStr", string.Empty,
                // 14 places a seat, each tile followed by a comma (HuPaiShow reads them so).
                "shouPaiList", string.Concat(hands.SelectMany(h => h.Concat(new byte[14 - h.Count])).Select(t => (int)t + ",")));
            ToHumans(Ids.GameMain, (int)YbmjMessageID.ReceiveID.LiuJu, end);
            EndHand();
            BroadcastInfo();
        }

        /// <summary>Game requests (main 302) of a seated player.</summary>
        public void OnGameRequest(Session s, int assistantId, byte[] body)
        {
            int seat = s.Station;
            if (assistantId == (int)YbmjMessageID.RequestID.ASS_REQUEST_CHUPAI)
            {
                object req = Wire.Read("ChuPaiReq", body);
                byte tile = (byte)Wire.GetInt(req, "mjNum");
                if (!Playing || turn != seat || !hands[seat].Contains(tile))
                {
                    Server.Log("desk " + Room.Name + "/" + Id + ": discard " + tile + " from seat " + seat + " not accepted (turn " + turn + ")");
                    return;
                }
                Discard(seat, tile);
                return;
            }
            if (assistantId == Ids.GameStartRequest && waitingStartRequest && seat == dealer)
            {
                waitingStartRequest = false;
                Draw(dealer);
                return;
            }
            if (assistantId == Ids.PassRequest)
            {
                return;
            }
            Server.Log("desk " + Room.Name + "/" + Id + ": request 302/" + assistantId + " is decided by a real server's rules; use the console: send ...");
        }
    }
}
