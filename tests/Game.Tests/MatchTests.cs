// A one-round match (一圈赛) as a player reaches it, and the loudspeaker typed at the table. The lobby
// cannot list a one-round room (its groups show only non-one-round rooms and the match window is never
// drawn): the player reaches it by the room's match notice, sits down, and on a later login the lobby
// takes the player back to the match table, now in match mode. What a real server decides is pushed.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class MatchTests : IDisposable
{
    public void Dispose()
    {
        Harness.CloseRoomLink();
        GameServer.Server server = Harness.Server();
        server.Opt.MatchRoom = false;
        lock (GameServer.Server.Sync) foreach (GameServer.RoomServer r in server.Rooms) r.LetGoKeptSeats();
    }

    static void Send(int main, int assistant, byte[] body)
    {
        Harness.Pushed(() =>
        {
            lock (GameServer.Server.Sync)
                Harness.Server().LoggedIn("test1").Last(s => s.Endpoint is GameServer.RoomServer).Send(main, assistant, body);
        });
    }

    // The hall, once its start-up web calls (version check) are answered.
    static void Open()
    {
        Harness.OpenHall();
        Harness.Until(() => false, 30);
    }

    static void Push(YbmjMessageID.ReceiveID id, string name, params object[] fields)
    {
        Send(302, (int)id, GameServer.Wire.Pack(GameServer.Wire.Make(name, fields)));
    }

    // Room 1, the match notice for the one-round room 3, its room, quick join, ready: a hand is dealt.
    static void SitInMatchRoom()
    {
        Open();
        Harness.Server().Opt.MatchRoom = true;
        Harness.Login("test1", "123456");
        // The lobby keeps the room list of an earlier login: the server's list now naming room 3 is merged in.
        lock (GameServer.Server.Sync)
            foreach (GameServer.Session s in Harness.Server().LoggedIn("test1").Where(s => s.Endpoint is GameServer.Lobby))
                ((GameServer.Lobby)s.Endpoint).SendRoomList(s, 0);
        Assert.True(Harness.Until(() => GlobalClass.RoomList.Any(r => r.RoomID == 3 && r.Yiquan && r.bMatchRoom)));
        EngineHost.Click("Enter1");
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YbmjRoom" && GlobalClass.RoomDeskList.Count == 60), EngineHost.Look());
        Send(200, (int)MessageID.AssistantID.MatchBeginNotice, GameServer.Wire.Pack(GameServer.Wire.Make("MatchBeginNotcie", "gameid", 20038400, "roomid", 3)));
        Assert.True(Harness.Until(() => Harness.Shows("比赛正在进行中")));
        EngineHost.Click("Tip2_confirm");
        Assert.True(Harness.Until(() => GlobalClass.CurrentRoomInfo.RoomID == 3 && GlobalClass.RoomDeskList.Count == 60, 400));
        EngineHost.Click("quickjoin");
        EngineHost.RunFrames(100);
        Assert.Equal("YBMJMain", Application.loadedLevelName);
        EngineHost.Click("zhunbei_button");
        EngineHost.RunFrames(700);
    }

    [Fact]
    public void A_match_table_shows_the_rank_window_and_a_one_round_match_ends_with_the_ranking()
    {
        SitInMatchRoom();
        // A match room's table offers the ranking button instead of quick chat; it opens the room's ranking.
        Assert.False(Harness.Shows("Quickchat_btn"));
        Send(300, (int)RoomDeskID.RoomID.GetMantchRank, GameServer.Wire.PackList(new object[] {
            GameServer.Wire.Make("MatchRank", "nickName", "雀王", "WinMoney", 12000) }));
        Send(300, (int)RoomDeskID.RoomID.UserRank, GameServer.Wire.Pack(GameServer.Wire.Make("UserRank", "level", 3, "winMoney", 800, "matchCount", 2)));
        EngineHost.Click("MatchRank_btn");
        EngineHost.RunFrames(2);
        Assert.True(Harness.Shows("[Label] 我的排名：第3名 (800)  参赛局数：2\n[Label] 1\n[Label] 雀王\n[Label] 12,000"), EngineHost.Look());
        EngineHost.Click("关闭");
        EngineHost.RunFrames(2);
        Assert.False(Harness.Shows("比赛排行"));
        // The links drop mid-hand and the player logs in again in the same run (common resources stay
        // loaded): the lobby names the kept seat in the one-round room.
        Harness.Restart();
        Harness.Server();
        System.Threading.Thread.Sleep(300);
        Harness.Login("test1", "123456");
        EngineHost.RunFrames(300);
        Assert.Equal("YBMJMain", Application.loadedLevelName);
        Assert.True(GlobalClass.IsYiQuanSai);
        // The round's standings, then the last hand's win: after its settlement the ranking is revealed.
        Push(YbmjMessageID.ReceiveID.CircleEnd, "CircleEnd", "crank", "1,2,3,4", "wlchip", "1500,1000,800,700", "wlwallet", "3000,0,0,0",
            "exper", "5,4,3,2", "lottery", "10,0,0,0", "level", "1,1,1,1", "deskStation", "1,0,2,3");
        Push(YbmjMessageID.ReceiveID.ZiMoEnd, "HuPaiEnd", "wDeskStation", 1, "lDeskStation", 255, "laiZi", 0x19,
            "mingGangNum", "0,0,0,0", "anGangNum", "0,0,0,0", "spList", "17,18,19,33,34,35,49,50,51,57,57,57,25,25",
            "fanNames", "1", "fanNums", "2", "changPoint", "-20,60,-20,-20", "changeWallet", "-20,60,-20,-20");
        EngineHost.RunFrames(1000);
        string look = EngineHost.Look();
        Assert.Contains("first_name  [TextMesh] 陪玩1-2", look);
        Assert.Contains("first_chouma  [SpriteText] 1,500", look);
        Assert.Contains("first_jiangquan  [SpriteText] 10", look);
        Assert.Contains("second_name  [TextMesh] 玩家一", look);
        Assert.Contains("fourth_chouma  [SpriteText] 700", look);
        Assert.Contains("YiquanParticleSystem(Clone)", look);
        // Leaving the match goes back to the lobby.
        EngineHost.Click("yiquantuichu_button");
        Assert.True(Harness.Until(() => Application.loadedLevelName == "Hall", 300), Application.loadedLevelName);
        Assert.False(GlobalClass.IsYiQuanSai);
    }

    [Fact]
    public void A_typed_loudspeaker_message_is_sent_and_the_room_broadcast_shows_in_the_table_chat()
    {
        Open();
        Harness.Login("test1", "123456");
        EngineHost.Click("Enter1");
        EngineHost.RunFrames(60);
        EngineHost.Click("quickjoin");
        EngineHost.RunFrames(100);
        EngineHost.Click("Mainbutton");
        EngineHost.RunFrames(2);
        EngineHost.Click("LaBa_btn");
        EngineHost.RunFrames(2);
        EngineHost.Type("<labamessage>", "三缺一速来");
        EngineHost.RunFrames(1);
        Assert.True(Harness.Shows("[TextField] <labamessage>: 三缺一速来"), EngineHost.Look());
        EngineHost.Click("<LabaBtn>");
        // Sent on the lobby link; the room uses one of the two loudspeakers and broadcasts the message (300/42).
        Assert.True(Harness.Until(() => Harness.Shows("[ffff00]三缺一速来[-]")), EngineHost.Look());
        Assert.True(Harness.Shows("[ffff00]玩家一"));
        Assert.Equal(1, GlobalClass.LabaCount);
    }
}
