// Stand-in game server: one room server (a port of the room list). Answers room login, the user
// and desk lists, joining a desk (a guest desk keeps the password its creator set and refuses a
// wrong one; an invited player gets it on asking), entering the table, ready and leave, and the reconnect to a seat kept after a drop; the hand itself is in Desk.
// It also passes a table invitation to the invited player and a loudspeaker message to the room (using one of the sender's loudspeakers).
using System.Collections.Generic;
using SmartFoxClientAPI;

namespace GameServer
{
    public class RoomServer : IEndpoint
    {
        public const int DeskCount = 60;
        public readonly Server Server;
        public readonly RoomDef Def;
        public readonly Desk[] Desks = new Desk[DeskCount];
        // Passwords of guest (VIP) desks by desk id; "torsarix" or blank is the client's "no password".
        public readonly Dictionary<int, string> Passwords = new Dictionary<int, string>();

        public RoomServer(Server server, RoomDef def)
        {
            Server = server;
            Def = def;
            for (int i = 0; i < DeskCount; i++)
            {
                Desks[i] = new Desk(this, i);
            }
        }

        public string Name
        {
            get { return "room" + Def.RoomId; }
        }

        public List<Session> Users
        {
            get
            {
                List<Session> list = new List<Session>();
                foreach (Session s in Server.LoggedIn(null))
                {
                    if (s.Endpoint == this) list.Add(s);
                }
                return list;
            }
        }

        public int UserCount
        {
            get { return Users.Count; }
        }

        public void Broadcast(int mainId, int assistantId, byte[] body, Session except)
        {
            foreach (Session s in Users)
            {
                if (s != except) s.Send(mainId, assistantId, body);
            }
        }

        public void OnLogin(Session s, string zone, string name, string pwd)
        {
            Account a = Server.CheckLogin(s, name, pwd);
            if (a == null)
            {
                return;
            }
            if (a.Coins < Def.LimitMoney)
            {
                Server.Log("login " + s.Who + " " + a.Name + " has " + a.Coins + " coins, room needs " + Def.LimitMoney);
                s.Send(200, (int)MessageID.AssistantID.RoomLoginResult,
                    Wire.Make("RoomLoginInfo", "resultID", 2, "uNameID", Def.GameId, "deskId", -1));
                return;
            }
            s.Account = a;
            // A seat kept after a drop mid-hand is the player's again; the login names its desk.
            Desk kept = KeptDesk(a.Name);
            if (kept != null) kept.Return(s);
            s.SendLine(LineProtocol.Build("JOIN", Def.RoomId.ToString(), Def.Name));
            s.Send(200, (int)MessageID.AssistantID.RoomLoginResult,
                Wire.Make("RoomLoginInfo", "resultID", 0, "uNameID", Def.GameId, "labaCount", a.Laba, "deskId", kept == null ? -1 : kept.Id));
            Broadcast(300, (int)RoomDeskID.RoomID.UserEnterRoom, Wire.Pack(Player(a.UserId, a.Name, a.NickName, a.Boy, a.Coins, a.Vip)), s);
        }

        public void OnLogout(Session s)
        {
            Leave(s);
        }

        public void OnClose(Session s)
        {
            if (s.Desk != null && s.Desk.Keep(s)) return;
            Leave(s);
        }

        /// <summary>Lets go every seat kept after a drop (the hand ends); tests start from a room with none.</summary>
        public void LetGoKeptSeats()
        {
            foreach (Desk d in Desks)
            {
                foreach (Seat seat in d.Seats)
                {
                    if (seat != null && seat.Away) d.Remove(seat.Human);
                }
            }
        }

        /// <summary>The desk keeping a seat for the account after a drop mid-hand, or null.</summary>
        public Desk KeptDesk(string account)
        {
            return System.Array.Find(Desks, d => d.KeptSeat(account) >= 0);
        }

        void Leave(Session s)
        {
            if (s.Account == null)
            {
                return;
            }
            if (s.Desk != null)
            {
                s.Desk.Remove(s);
            }
            Account a = s.Account;
            s.Account = null;
            Broadcast(300, (int)RoomDeskID.RoomID.UserLeaveRoom, Wire.Pack(Wire.Make("RoomUserLeft", "userID", a.UserId)), s);
        }

        public void OnAutoJoin(Session s)
        {
            s.SendLine(LineProtocol.Build("JOIN", Def.RoomId.ToString(), Def.Name));
        }

        public void OnXt(Session s, int mainId, int assistantId, byte[] body)
        {
            if (s.Account == null)
            {
                Server.Log("recv " + s.Who + " not logged in: ignored");
                return;
            }
            if (mainId == 200 && assistantId == (int)MessageID.AssistantID.GET_HEART_BEAT)
            {
                s.Send(200, (int)MessageID.AssistantID.PutHeartBeat);
                return;
            }
            if (mainId == 300 && assistantId == (int)MessageID.AssistantID.ASS_ROOM_Version_DATA)
            {
                SendUserList(s);
                return;
            }
            if (mainId == 300 && assistantId == (int)MessageID.AssistantID.ASS_ROOM_UPDATE_DATA)
            {
                SendDeskList(s);
                return;
            }
            if (mainId == 300 && assistantId == (int)RoomDeskID.RoomID.RoomGeneralMsg)
            {
                // Room chat goes to everyone in the room under the sender's nickname.
                Broadcast(300, assistantId, Wire.Pack(Wire.Make("ChatMessageResult", "loginname", s.Account.NickName,
                    "msg", Wire.GetString(Wire.Read("ChatMessage", body), "msg"))), null);
                return;
            }
            if (mainId == 300 && assistantId == (int)RoomDeskID.RoomID.RoomSpeakerMsg)
            {
                // A loudspeaker message uses one of the sender's loudspeakers and goes to everyone in the room.
                if (s.Account.Laba <= 0) return;
                s.Account.Laba--;
                Broadcast(300, assistantId, Wire.Pack(Wire.Make("ChatMessage", "loginname", s.Account.NickName,
                    "msg", Wire.GetString(Wire.Read("ChatMessage", body), "msg"))), null);
                return;
            }
            if (mainId == 200 && assistantId == (int)MessageID.AssistantID.GET_INVITE_GAME)
            {
                // An invitation from the table goes to the invited player in this room, naming the inviter and the desk.
                object inv = Wire.Read("InvitePlayerGameWithMeResult", body);
                Session to = Users.Find(u => u.Account.Name == Wire.GetString(inv, "loginName"));
                if (to != null) to.Send(200, (int)MessageID.AssistantID.ReceiveInvate, Wire.Make("InvitePlayerGameWithMeResult",
                    "loginName", s.Account.Name, "deskIndex", Wire.GetInt(inv, "deskIndex")));
                return;
            }
            if (mainId == 300 && assistantId == (int)RoomDeskID.RequestID.ASS_REQUEST_DESK_PWD)
            {
                // An invited player asks for the guest desk's password and joins with it.
                string pwd;
                Passwords.TryGetValue(Wire.GetInt(Wire.Read("RequestDeskPwd", body), "DeskID"), out pwd);
                s.Send(300, (int)RoomDeskID.RoomID.ASS_RESPONSE_DESK_PWD, Wire.Make("DeskPwd", "deskPwd", pwd ?? string.Empty));
                return;
            }
            if (mainId == 300 && assistantId == (int)MessageID.AssistantID.ASS_ROOM_JOIN_DESK)
            {
                JoinDesk(s, Wire.Read("JoinDesk", body));
                return;
            }
            if (mainId == 301 && assistantId == (int)RoomDeskID.RequestID.ASS_REQUEST_ENTER)
            {
                // At a hand in play only a player back from a drop enters (GameParent.RoomLoginResult): the hand is restored.
                if (s.Desk != null && s.Desk.Playing) s.Desk.Recome(s);
                else if (s.Desk != null) s.Desk.Enter(s);
                return;
            }
            if (mainId == 301 && assistantId == (int)RoomDeskID.DeskID.桌子群聊请求)
            {
                if (s.Desk != null) s.Desk.Chat(s, Wire.GetString(Wire.Read("ChatMessage", body), "msg"));
                return;
            }
            if (mainId == 301 && assistantId == (int)RoomDeskID.RequestID.ASS_REQUEST_TRUSTEE)
            {
                if (s.Desk != null) s.Desk.Trustee(s, Wire.GetInt(Wire.Read("TrusteeAction", body), "trustee"));
                return;
            }
            if (mainId == 301 && assistantId == (int)RoomDeskID.RequestID.ASS_REQUEST_RECOME)
            {
                if (s.Desk != null) s.Desk.Recome(s);
                else s.Send(301, (int)RoomDeskID.DeskID.RecomeFail);
                return;
            }
            if ((mainId == Ids.ReadyMain && assistantId == Ids.ReadyAssistant) ||
                (mainId == 301 && assistantId == (int)RoomDeskID.RequestID.ASS_REQUEST_READY))
            {
                if (s.Desk != null) s.Desk.Ready(s);
                return;
            }
            if (mainId == 301 && (assistantId == Ids.UserLeft || assistantId == (int)RoomDeskID.RequestID.ASS_REQUEST_LEFT))
            {
                int status = body.Length >= 4 ? Wire.GetInt(Wire.Read("UserLeftAction", body), "status") : 0;
                Desk d = s.Desk;
                if (d != null) d.Remove(s);
                s.Send(301, (int)RoomDeskID.DeskID.LeaveDeskResult, Wire.Make("UserLeftAction", "status", status));
                return;
            }
            if (mainId == Ids.GameMain && s.Desk != null)
            {
                s.Desk.OnGameRequest(s, assistantId, body);
                return;
            }
            Server.Log("no stand-in answer for " + mainId + "/" + assistantId + " (use the console: send ...)");
        }

        public static object Player(int userId, string account, string nick, bool boy, int coins, int vip)
        {
            return Wire.Make("PlayerList",
                "userId", userId,
                "username", account,
                "userNick", nick,
                "bBoy", boy ? 1 : 0,
                "money", coins,
                "vipPoint", vip,
                "logoID", boy ? "boyhead_1" : "girlhead_1");
        }

        void SendUserList(Session s)
        {
            List<object> players = new List<object>();
            foreach (Session u in Users)
            {
                Account a = u.Account;
                players.Add(Player(a.UserId, a.Name, a.NickName, a.Boy, a.Coins, a.Vip));
            }
            foreach (Desk d in Desks)
            {
                foreach (Seat seat in d.Seats)
                {
                    if (seat != null && seat.IsBot) players.Add(seat.PlayerRecord());
                }
            }
            s.Send(300, (int)RoomDeskID.RoomID.RoomUserList, Wire.PackList(players));
        }

        /// <summary>The desk record, marked as a guest desk with a password where one was set.</summary>
        public object Info(Desk d)
        {
            object info = d.Info();
            if (Passwords.ContainsKey(d.Id) && d.HumanCount() > 0)
            {
                Wire.Set(info, "isGuiBin", 1);
                Wire.Set(info, "deskPwd", 1);
            }
            return info;
        }

        void SendDeskList(Session s)
        {
            List<object> desks = new List<object>();
            foreach (Desk d in Desks)
            {
                desks.Add(Info(d));
            }
            s.Send(300, (int)RoomDeskID.RoomID.RoomDeskInfo, Wire.PackList(desks));
        }

        void JoinDesk(Session s, object req)
        {
            int deskId = Wire.GetInt(req, "deskId");
            int station = Wire.GetInt(req, "station");
            bool quick = Wire.GetInt(req, "quickJoin") == 1;
            if (s.Desk != null)
            {
                s.Desk.Remove(s);
            }
            Desk desk = null;
            if (quick)
            {
                // The first desk with a free seat that is not playing.
                foreach (Desk d in Desks)
                {
                    if (!d.Playing && d.FreeSeat() >= 0 && d.HumanCount() > 0) { desk = d; break; }
                }
                if (desk == null)
                {
                    foreach (Desk d in Desks)
                    {
                        if (!d.Playing && d.FreeSeat() >= 0) { desk = d; break; }
                    }
                }
                station = desk == null ? -1 : desk.FreeSeat();
            }
            else if (Wire.GetInt(req, "GuiBin") == 1)
            {
                // A guest desk is created at the first desk nobody sits at.
                desk = System.Array.Find(Desks, d => d.HumanCount() == 0);
                string pwd = Wire.GetString(req, "password").Trim();
                if (desk != null) Passwords.Remove(desk.Id);
                if (desk != null && pwd.Length > 0 && pwd != "torsarix") Passwords[desk.Id] = pwd;
                station = desk == null ? -1 : desk.FreeSeat();
            }
            else if (deskId >= 0 && deskId < DeskCount)
            {
                desk = Desks[deskId];
                if (station < 0 || station > 3 || desk.Seats[station] != null)
                {
                    station = desk.FreeSeat();
                }
            }
            int result = (int)RoomDeskID.JoinDeskError.成功坐下;
            if (desk == null)
            {
                result = (int)RoomDeskID.JoinDeskError.没有查找到可用的桌子;
            }
            else if (desk.Playing || station < 0)
            {
                result = (int)RoomDeskID.JoinDeskError.该桌游戏玩家已满;
            }
            else if (!quick && Passwords.ContainsKey(desk.Id) && Wire.GetString(req, "password").Trim() != Passwords[desk.Id])
            {
                result = (int)RoomDeskID.JoinDeskError.密码错误;
            }
            if (result != (int)RoomDeskID.JoinDeskError.成功坐下)
            {
                s.Send(300, (int)RoomDeskID.RoomID.JoinDeskResult, Wire.Make("JoinGameDeskResult", "result", result, "deskId", desk == null ? -1 : desk.Id));
                return;
            }
            desk.Sit(s, station);
            if (Passwords.ContainsKey(desk.Id)) Broadcast(300, (int)RoomDeskID.RoomID.UpdateDeskData, Wire.Pack(Info(desk)), null);
            s.Send(300, (int)RoomDeskID.RoomID.JoinDeskResult, Wire.Make("JoinGameDeskResult", "result", result, "deskId", desk.Id));
        }
    }
}
