// Stand-in game server: the lobby (hall) server. Answers login, user info, game list, coin ranking, room list,
// heartbeat, player details and the shop's lists (Shop.cs), hands a loudspeaker message to the player's room
// and a private message to the friend; anything else is left to the console's "send" command.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class Lobby : IEndpoint
    {
        readonly Server server;

        public Lobby(Server server)
        {
            this.server = server;
        }

        public string Name
        {
            get { return "lobby"; }
        }

        public void OnLogin(Session s, string zone, string name, string pwd)
        {
            Account a = server.CheckLogin(s, name, pwd);
            if (a == null)
            {
                return;
            }
            // The result is the game's own extension message, as the client's handlers expect; no
            // SmartFox onLogin is raised (Hall.OnLogin would hand it to a login window that may be gone).
            s.Account = a;
            s.Send(200, (int)MessageID.AssistantID.LobbyLoginSuccess);
        }

        public void OnLogout(Session s)
        {
            s.Account = null;
        }

        public void OnAutoJoin(Session s)
        {
            s.SendLine(SmartFoxClientAPI.LineProtocol.Build("JOIN", "0", "Lobby"));
        }

        public void OnClose(Session s)
        {
        }

        public void OnXt(Session s, int mainId, int assistantId, byte[] body)
        {
            if (s.Account == null)
            {
                Server.Log("recv " + s.Who + " not logged in: ignored");
                return;
            }
            if (mainId == 300 && assistantId == (int)RoomDeskID.RoomID.RoomSpeakerMsg)
            {
                // A loudspeaker message comes on the lobby link (LaBaInvate, RoomChatWindow): the player's room passes it on.
                Session inRoom = server.LoggedIn(s.Account.Name).FindLast(x => x.Endpoint is RoomServer);
                if (inRoom != null) inRoom.Endpoint.OnXt(inRoom, mainId, assistantId, body);
                return;
            }
            switch (assistantId)
            {
                case (int)MessageID.AssistantID.GET_LOBBY_LOGIN_SUCCESS:
                case (int)MessageID.AssistantID.Re_Request_Hall_Data:
                    SendUserInfo(s);
                    SendGameList(s);
                    SendMoneyRank(s);
                    break;
                case (int)MessageID.AssistantID.GetGameRoomList:
                    {
                        int gameId = Wire.GetInt(Wire.Read("GameList", body), "uGameID");
                        SendRoomList(s, gameId);
                    }
                    break;
                case (int)MessageID.AssistantID.GET_HEART_BEAT:
                    s.Send(200, (int)MessageID.AssistantID.PutHeartBeat);
                    break;
                case (int)MessageID.AssistantID.SendRequestFriendDetailInfo:
                    {
                        // A player's details, as the friend's "about" and private chat box show them.
                        int id = Wire.GetInt(Wire.Read("GetUserInfo", body), "userid");
                        Account a = server.Accounts.Values.FirstOrDefault(x => x.UserId == id);
                        if (a != null) s.Send(200, (int)MessageID.AssistantID.ReceiveFriendDetailInfo, Wire.Make("GetUserInfoResult",
                            "dwUserID", a.UserId, "szName", a.Name, "nickName", a.NickName, "bBoy", a.Boy ? 1 : 0, "dwMoney", a.Coins));
                    }
                    break;
                case (int)MessageID.AssistantID.ASS_SEND_CHAT:
                    {
                        // A private message goes on to the friend's lobby link, named by the sender's account.
                        object chat = Wire.Read("ChatMessage", body);
                        string friend = Wire.GetString(chat, "loginname");
                        Session to = server.LoggedIn(friend).FindLast(x => x.Endpoint is Lobby);
                        Server.Log("private message " + s.Who + " to " + friend + (to == null ? ": not logged in" : string.Empty));
                        if (to != null) to.Send(200, (int)MessageID.AssistantID.ReceiveChatMessage, Wire.Make("ChatMessageResult", "loginname", s.Account.Name, "msg", Wire.GetString(chat, "msg")));
                    }
                    break;
                case (int)MessageID.AssistantID.REAL_AUTH:
                    Server.Log("real-name " + s.Who + " " + Shop.Fields("Send_SHIMING", body) + " (answer: send 200 530 Recive_SHIMING Result=0, or another result for a refusal)");
                    break;
                default:
                    if (Shop.Answer(s, assistantId, body)) break;
                    Server.Log("no stand-in answer for " + mainId + "/" + assistantId + " (use the console: send ...)");
                    break;
            }
        }

        public void SendUserInfo(Session s)
        {
            Account a = s.Account;
            object info = Wire.Make("LobbyLoginResult",
                "szName", a.Name,
                "nickName", a.NickName,
                "coin", a.Coins,
                "bBoy", a.Boy ? 1 : 0,
                "dwUserID", a.UserId,
                "isVip", a.Vip,
                "myFigureImg", "1",
                "myHeadLogo", a.Boy ? "boyhead_1" : "girlhead_1",
                "lobbyOnlinePlayers", server.LoggedIn(null).Count);
            foreach (RoomServer r in server.Rooms)
            {
                // An unfinished game (a seat kept after a drop) is named so the client reconnects to it.
                Desk d = r.KeptDesk(a.Name);
                if (d == null) continue;
                Wire.Set(info, "gameID", r.Def.GameId);
                Wire.Set(info, "roomID", r.Def.RoomId);
                Wire.Set(info, "deskId", d.Id);
                Wire.Set(info, "deskStation", d.KeptSeat(a.Name));
            }
            s.Send(200, (int)MessageID.AssistantID.UserInfo, info);
        }

        public void SendGameList(Session s)
        {
            object game = Wire.Make("GameListResult", "uGameID", RoomDef.MahjongGameId, "uGameName", RoomDef.MahjongGameName);
            s.Send(200, (int)MessageID.AssistantID.GameList, Wire.Pack(game));
        }

        // The coin ranking (nothing in the client asks for it): the accounts, richest first, at most 20.
        public void SendMoneyRank(Session s)
        {
            List<object> rank = new List<object>();
            foreach (Account a in server.Accounts.Values.OrderByDescending(x => x.Coins).Take(20))
            {
                rank.Add(Wire.Make("TopListResult", "userNick", a.NickName, "money", a.Coins, "isVip", a.Vip));
            }
            s.Send(200, (int)MessageID.AssistantID.MoneyRank, Wire.PackList(rank));
        }

        public void SendRoomList(Session s, int gameId)
        {
            List<object> rooms = new List<object>();
            foreach (RoomServer r in server.Rooms)
            {
                RoomDef d = r.Def;
                if ((gameId != 0 && gameId != d.GameId) || (d.OneRound && !server.Opt.MatchRoom))
                {
                    continue;
                }
                // A one-round match room: its starting chips (CircleInfo) go first; its times end in ".0" as the client cuts them.
                if (d.OneRound) s.Send(200, (int)MessageID.AssistantID.CircleInfo, Wire.Make("MaJiangGameRoomInfo", "uRoomID", d.RoomId, "chip", d.Chip));
                rooms.Add(Wire.Make("GameRoomInfo",
                    "uRoomID", d.RoomId,
                    "uGameID", d.GameId,
                    "coin", d.Coin,
                    "maxRoomPlayers", d.MaxPlayers,
                    "isOneRound", d.OneRound ? 1 : 0,
                    "szGameRoomName", d.Name,
                    "szServiceIP", "127.0.0.1",
                    "uServicePort", d.Port,
                    "uPeopleCount", r.UserCount,
                    "applyMoney", 0,
                    "limitMoney", d.LimitMoney,
                    "serversMoney", d.Tax,
                    "bMatchRoom", d.OneRound ? 1 : 0,
                    "beginTime", d.OneRound ? "2026-08-01 19:30:00.0" : string.Empty,
                    "endTime", d.OneRound ? "2026-08-01 21:30:00.0" : string.Empty));
            }
            s.Send(200, (int)MessageID.AssistantID.GameRoomList, Wire.PackList(rooms));
        }
    }
}
