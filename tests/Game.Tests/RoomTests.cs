// The room screen ("YbmjRoom"): entered from the lobby's room button, as a player would.
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the "GlobalState" collection never run in parallel with each other, which matters
/// because every test here drives the one engine, the one harness server and the static GlobalClass
/// fields.
/// </summary>
[Collection("GlobalState")]
public class RoomTests
{
    /// <summary>
    /// Set anew by EnterRoom, so every test must call EnterRoom, directly or through MatchNotice,
    /// before Room, RoomId or any direct use of the server.
    /// </summary>
    Server server;

    // Logs in, clicks the lobby's first room and waits for the desk list.
    void EnterRoom(string account)
    {
        Harness.OpenHall();
        // The blacklist is static and outlives a test; without this, the entry added by the
        // blacklist test would raise the warning when a later test clicks desk 4.
        GlobalClass.MyBlackList.Clear();
        GlobalClass.IsRequestDeskData = false; // as at a program start (a test may leave the room without the hall)
        server = Harness.Server();
        // The password and invitation tests put a password on desk 4 of room 0; clearing all
        // passwords here keeps that from gating the desks of the next test.
        lock (Server.Sync) server.Rooms[0].Passwords.Clear();
        Harness.Login(account, "123456");
        EngineHost.Click("Enter1");
        // Waiting for the full list of 60 desks, not only the scene change, means the room's desk
        // data has arrived before the test clicks a desk or reads its labels.
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YbmjRoom" && GlobalClass.RoomDeskList.Count == 60), EngineHost.Look());
    }

    Session Room(string account)
    {
        // Takes the account's most recent room-server session under the shared lock; Last throws
        // when the account has none, so this only works once a room has been entered.
        lock (Server.Sync) return server.LoggedIn(account).Last(s => s.Endpoint is RoomServer);
    }

    int RoomId(string account)
    {
        // Unlike Room, this yields 0 while the account has no room session, so Until can poll it
        // during a room switch without throwing.
        lock (Server.Sync) return server.LoggedIn(account).Select(s => s.Endpoint).OfType<RoomServer>().Select(r => r.Def.RoomId).LastOrDefault();
    }

    // The room server tells of another player sitting at a desk (the console's "send").
    void Seat(int desk, int userId, string nick, int guestPwd = 0)
    {
        Session me = Room("test1");
        // The player's details (300/14) go first so that the desk update after it can name the
        // seated player by user id.
        lock (Server.Sync) me.Send(300, 14, Wire.Pack(RoomServer.Player(userId, "p" + userId, nick, true, 5000, 0)));
        Harness.Pushed(() =>
        {
            // guestPwd fills both isGuiBin and deskPwd, so passing 1 marks the desk as a password
            // desk on the client.
            lock (Server.Sync)
                me.Send(300, 16, Wire.Pack(Wire.Make("DeskInfo", "deskId", desk, "moenylimi", 1, "userCount", 1, "isGuiBin", guestPwd, "deskPwd", guestPwd, "deskPlayersInfo", "0," + userId + ",2;")));
        });
        // Seeing the nickname proves the client handled both messages before the test goes on.
        Assert.True(Harness.Until(() => Harness.Shows(nick)), EngineHost.Look());
    }

    [Fact]
    public void Room_shows_the_taken_desks_and_quick_join_reaches_the_table()
    {
        EnterRoom("test1");
        Seat(4, 20001, "路人甲");
        string look = EngineHost.Look();
        // Desk 4 of the server appears as DeskIns15 in the scene, which is why the info-window
        // test clicks that name.
        Assert.Contains("DeskIns15", look);
        Assert.Contains("DeskIns_playernumber  [UILabel] 1/4", look);
        // The label shows the desk number one higher than the server's desk id of 4.
        Assert.Contains("DeskIns_zhuonumber  [UILabel] 5", look);
        EngineHost.Click("quickjoin");
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
        // A non-null Desk shows the server seated the player, not only that the table scene
        // loaded.
        Assert.NotNull(Room("test1").Desk);
    }

    [Fact]
    public void Desk_info_window_seats_the_player_at_the_clicked_desk()
    {
        EnterRoom("test1");
        Seat(4, 20001, "路人甲");
        EngineHost.Click("DeskIns15");
        EngineHost.RunFrames(1);
        // Clicking the taken desk opens its info window, which lists the player that Seat placed
        // there.
        Assert.True(Harness.Shows("Player0_nickname  [UILabel] 路人甲"), EngineHost.Look());
        EngineHost.Click("RoomInfo_EnterBtn");
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
        Assert.Equal(4, Room("test1").Desk.Id);
        // With station 0 already taken by the other player, the player sits at station 1.
        Assert.Equal(1, Room("test1").Station);
    }

    [Fact]
    public void Blacklist_warning_then_sit_anyway_joins_the_clicked_desk()
    {
        EnterRoom("test1");
        Seat(4, 20001, "路人甲");
        // A friend entry in group 2 lands in the client's blacklist, as the wait below confirms.
        lock (Server.Sync) Room("test1").Send(200, (int)MessageID.AssistantID.ReceiveFriendList,
            Wire.Pack(Wire.Make("FriendInfo", "userId", 20001, "userNick", "路人甲", "groupid", 2)));
        Assert.True(Harness.Until(() => GlobalClass.MyBlackList.Count > 0), EngineHost.Look());
        // Clicking the desk itself, rather than its info window, is what checks the seated players
        // against the blacklist.
        EngineHost.Click("4");
        Assert.True(Harness.Until(() => Harness.Shows("路人甲是您的黑名单用户")), EngineHost.Look());
        // Confirming the warning sits down anyway.
        EngineHost.Click("Tip2_confirm");
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
        Assert.Equal(4, Room("test1").Desk.Id);
    }

    [Theory]
    [InlineData("test1", "请开通红钻或皇冠会员")]
    [InlineData("vip", null)]
    public void Guest_desk_with_a_password_is_created_by_vip_members_only(string account, string refusal)
    {
        EnterRoom(account);
        EngineHost.Click("creattable");
        EngineHost.Type("mima_input", "1234");
        EngineHost.Click("ButtonCreat");
        // The ordinary account is refused with the membership message and the test ends there; the
        // vip account gets its table.
        if (refusal != null)
        {
            Assert.True(Harness.Until(() => Harness.Shows(refusal)), EngineHost.Look());
            return;
        }
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
        // The server stores the typed password under the id of the desk it created.
        Assert.Equal("1234", server.Rooms[0].Passwords[Room(account).Desk.Id]);
    }

    [Fact]
    public void Password_desk_refuses_a_wrong_password_then_takes_the_right_one()
    {
        EnterRoom("test1");
        // The server gets the password before Seat marks the desk as a password desk on the
        // client, so both sides agree when the player clicks it.
        server.Rooms[0].Passwords[4] = "1234";
        Seat(4, 20001, "路人甲", 1);
        EngineHost.Click("4");
        EngineHost.RunFrames(1);
        // A password desk opens a prompt instead of seating the player.
        Assert.True(Harness.Shows("PassWordTip_input"), EngineHost.Look());
        EngineHost.Type("PassWordTip_input", "9999");
        EngineHost.RunFrames(1);
        EngineHost.Click("PassWordTip_confirm");
        // A wrong password leaves the player in the room with the error tip.
        Assert.True(Harness.Until(() => Harness.Shows("Tip2_content  [UILabel] 密码错误")), EngineHost.Look());
        // The second click reopens the prompt for the right password.
        EngineHost.Click("4");
        EngineHost.Type("PassWordTip_input", "1234");
        EngineHost.RunFrames(1);
        EngineHost.Click("PassWordTip_confirm");
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
        Assert.Equal(4, Room("test1").Desk.Id);
    }

    // The invitation (200/419) is pushed as the console's "send" does; a guest desk's password comes from 300/33.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Accepted_invitation_joins_the_inviters_password_desk_or_shows_it_full(bool full)
    {
        EnterRoom("test1");
        server.Rooms[0].Passwords[4] = "1234";
        Seat(4, 20001, "路人甲", 1);
        lock (Server.Sync)
        {
            // A playing desk makes the server treat the desk as full when the invitation is
            // accepted.
            server.Rooms[0].Desks[4].Playing = full;
            // The inviter's login name p20001 matches the one Seat gave user 20001, so the client
            // can show that player's nickname in the tip.
            Room("test1").Send(200, (int)MessageID.AssistantID.ReceiveInvate,
                Wire.Pack(Wire.Make("InvitePlayerGameWithMeResult", "loginName", "p20001", "deskIndex", 4)));
        }
        Assert.True(Harness.Until(() => Harness.Shows("路人甲邀请与您一起游戏")), EngineHost.Look());
        EngineHost.Click("Tip2_confirm");
        if (full)
        {
            Assert.True(Harness.Until(() => Harness.Shows("Tip2_content  [UILabel] 该桌游戏玩家已满")), EngineHost.Look());
            // The desk is reset because server state carries over to later tests.
            lock (Server.Sync) server.Rooms[0].Desks[4].Playing = false;
            return;
        }
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
        Assert.Equal(4, Room("test1").Desk.Id);
    }

    [Fact]
    public void Lost_room_connection_tells_so_and_goes_back_to_the_login()
    {
        EnterRoom("test1");
        // Closing the server side of the room session is what the client sees as a lost
        // connection.
        lock (Server.Sync) Room("test1").Close();
        Assert.True(Harness.Until(() => Harness.Shows("Tip2_content  [UILabel] 网络不给力，请重新登陆...")), EngineHost.Look());
        EngineHost.Click("Tip2_confirm");
        Assert.True(Harness.Until(() => Application.loadedLevelName == "Hall" && Harness.Shows("LoginButton")), EngineHost.Look());
    }

    [Fact]
    public void Player_kicked_off_the_table_is_told_why_back_in_the_room()
    {
        EnterRoom("test1");
        EngineHost.Click("quickjoin");
        // DeskIndex becomes non-negative once seated, and the kick message below names that
        // station.
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YBMJMain" && GlobalClass.CurrentPlayer.DeskIndex >= 0), EngineHost.Look());
        lock (Server.Sync) Room("test1").Send(301, (int)RoomDeskID.DeskID.KickUserResult,
            Wire.Pack(Wire.Make("KickPlayerResult", "station", 0, "station2", GlobalClass.CurrentPlayer.DeskIndex, "bResult", 3)));
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YbmjRoom" && Harness.Shows("由于您长时间未准备，系统已经自动将您请出游戏！")), EngineHost.Look());
    }

    [Fact]
    // The switch disconnects, and onConnectionLost (raised for the client's own Disconnect too) connects and logs in to the match room.
    public void Match_notice_asks_and_switches_to_the_match_room()
    {
        // The notice names this game's id, so the switch stays within the rooms already listed.
        MatchNotice(20038400);
        EngineHost.Click("Tip2_confirm");
        // The client first drops its connection, with the current room already set to 2.
        Assert.True(Harness.Until(() => GlobalClass.CurrentRoomInfo.RoomID == 2 && !SmartFox.Connection.IsConnected()), EngineHost.Look());
        // Reconnecting then logs in to room 2's server, and its desk list arrives.
        Assert.True(Harness.Until(() => RoomId("test1") == 2 && GlobalClass.RoomDeskList.Count == 60), EngineHost.Look());
        Assert.Equal("YbmjRoom", Application.loadedLevelName);
    }

    // In the room, the server announces a match in room 2 of the game: the tip asks to join it.
    void MatchNotice(int gameId)
    {
        EnterRoom("test1");
        lock (Server.Sync) Room("test1").Send(200, (int)MessageID.AssistantID.MatchBeginNotice,
            Wire.Pack(Wire.Make("MatchBeginNotcie", "gameid", gameId, "roomid", 2)));
        Assert.True(Harness.Until(() => Harness.Shows("Tip2_content  [UILabel] 比赛正在进行中，参加比赛赢好礼！")), EngineHost.Look());
    }

    // A match room of another game's list, as the lobby lists one.
    static object MatchRoom(int id, int port)
    {
        // Every entry carries the other game's id and is flagged as a match room; only the id and
        // port differ between calls.
        return Wire.Make("GameRoomInfo", "uRoomID", id, "uGameID", 20000400, "coin", 100, "maxRoomPlayers", 240, "szGameRoomName", "比赛场",
            "szServiceIP", "127.0.0.1", "uServicePort", port, "bMatchRoom", 1, "beginTime", "2026-08-01 19:30:00.0", "endTime", "2026-08-01 21:30:00.0");
    }

    [Fact]
    // A notice of another game's match asks for that game's room list; of its match rooms, the announced one is joined.
    public void Match_notice_of_another_game_switches_to_the_announced_room_of_its_list()
    {
        MatchNotice(20000400);
        // The stand-in lobby serves no other game: that game's list is sent as a lobby would answer the confirm's request.
        lock (Server.Sync) server.LoggedIn("test1").Last(s => s.Endpoint is Lobby).Send(200, (int)MessageID.AssistantID.GameRoomList,
            Wire.PackList(new[] { MatchRoom(2, server.Rooms[1].Def.Port), MatchRoom(9, server.Rooms[0].Def.Port) }));
        // The client logs in to the announced room's server (its game's room scene is not among the start's).
        bool joined = Harness.Until(() => RoomId("test1") == 2);
        // Read before the cleanup below, which sets CurrentRoomInfo to null.
        int current = GlobalClass.CurrentRoomInfo.RoomID;
        // The next start lists the stand-in's rooms again.
        Harness.CloseRoomLink();
        GlobalClass.RoomList.Clear();
        GlobalClass.AllGamesInfo.Clear();
        GlobalClass.CurrentRoomInfo = null;
        // The asserts come after the cleanup, so a failure still leaves the room link and room
        // lists reset for later tests.
        Assert.True(joined, EngineHost.Look());
        Assert.Equal(2, current);
    }

    [Fact]
    public void Room_chat_is_sent_and_shown()
    {
        EnterRoom("test1");
        // The script presses enter in the input, types the line and presses enter again to send
        // it.
        Harness.Typed("enter ChatInput", "frames 5", "type ChatInput 大家好", "frames 1", "enter ChatInput");
        Assert.True(Harness.Until(() => Harness.Shows("| 大家好 |")), EngineHost.Look());
        // After sending, the input is left empty.
        Assert.True(Harness.Shows("ChatInput  [UIInput]   [UILabel] \n"), EngineHost.Look());
    }

    [Fact]
    public void Room_loudspeaker_sends_the_typed_line_and_a_blank_send_uses_none()
    {
        EnterRoom("test1");
        int count = GlobalClass.LabaCount;
        // Sending with nothing typed uses no loudspeaker.
        Harness.Typed("click laba_button", "frames 2", "click ButtonCent", "frames 10");
        Assert.Equal(count, GlobalClass.LabaCount);
        Harness.Typed("click laba_button", "frames 2", "type laba_input 三缺一速来", "frames 2", "click ButtonCent", "frames 2");
        Assert.True(Harness.Until(() => Harness.Shows("三缺一速来【发自安卓手机】")), EngineHost.Look());
        // A sent line uses exactly one loudspeaker, and the room shows it with the phone tag
        // appended.
        Assert.Equal(count - 1, GlobalClass.LabaCount);
        // The server gets its loudspeaker back, for the tests that count them.
        lock (Server.Sync) server.Accounts["test1"].Laba++;
    }

    [Fact]
    public void Loudspeaker_and_system_notice_from_the_server_are_shown()
    {
        EnterRoom("test1");
        lock (Server.Sync)
        {
            // The loudspeaker comes on the room channel (300) and the notice on the general one
            // (200), both through the room session.
            Room("test1").Send(300, (int)RoomDeskID.RoomID.RoomSpeakerMsg, Wire.Pack(Wire.Make("ChatMessage", "loginname", "路人甲", "msg", "有人打牌吗")));
            Room("test1").Send(200, (int)MessageID.AssistantID.ReceiveSystemAffiche, Wire.Pack(Wire.Make("Announcement", "id", 7, "message", "今晚维护")));
        }
        Assert.True(Harness.Until(() => Harness.Shows("有人打牌吗") && Harness.Shows("今晚维护")), EngineHost.Look());
    }

    [Fact]
    public void Back_button_returns_to_the_hall()
    {
        EnterRoom("test1");
        // The back button leaves the room scene for the hall.
        EngineHost.Click("fanhui");
        Assert.True(Harness.Until(() => Application.loadedLevelName == "Hall"), EngineHost.Look());
    }
}
