// The room screen ("YbmjRoom"): entered from the lobby's room button, as a player would.
using System;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class RoomTests
{
    Server server;

    // Logs in, clicks the lobby's first room and waits for the desk list.
    void EnterRoom(string account)
    {
        Harness.OpenHall();
        GlobalClass.MyBlackList.Clear();
        server = Harness.Server();
        lock (Server.Sync) server.Rooms[0].Passwords.Clear();
        Harness.Login(account, "123456");
        EngineHost.Click("Enter1");
        Assert.True(Until(() => Application.loadedLevelName == "YbmjRoom" && GlobalClass.RoomDeskList.Count == 60), EngineHost.Look());
    }

    Session Room(string account)
    {
        lock (Server.Sync) return server.LoggedIn(account).Last(s => s.Endpoint is RoomServer);
    }

    // The room server tells of another player sitting at a desk (the console's "send").
    void Seat(int desk, int userId, string nick, int guestPwd = 0)
    {
        Session me = Room("test1");
        lock (Server.Sync)
        {
            me.Send(300, 14, Wire.Pack(RoomServer.Player(userId, "p" + userId, nick, true, 5000, 0)));
            me.Send(300, 16, Wire.Pack(Wire.Make("DeskInfo", "deskId", desk, "moenylimi", 1, "userCount", 1, "isGuiBin", guestPwd, "deskPwd", guestPwd, "deskPlayersInfo", "0," + userId + ",2;")));
        }
        Assert.True(Until(() => Harness.Shows(nick)), EngineHost.Look());
    }

    static bool Until(Func<bool> done, int frames = 200)
    {
        for (int i = 0; i < frames; i++)
        {
            if (done()) return true;
            EngineHost.RunFrames(1);
            Thread.Sleep(2);
        }
        return done();
    }

    [Fact]
    public void Room_shows_the_taken_desks_and_quick_join_reaches_the_table()
    {
        EnterRoom("test1");
        Seat(4, 20001, "路人甲");
        string look = EngineHost.Look();
        Assert.Contains("DeskIns15", look);
        Assert.Contains("DeskIns_playernumber  [UILabel] 1/4", look);
        Assert.Contains("DeskIns_zhuonumber  [UILabel] 5", look);
        EngineHost.Click("quickjoin");
        Assert.True(Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
        Assert.NotNull(Room("test1").Desk);
    }

    [Fact]
    public void Desk_info_window_seats_the_player_at_the_clicked_desk()
    {
        EnterRoom("test1");
        Seat(4, 20001, "路人甲");
        EngineHost.Click("DeskIns15");
        EngineHost.RunFrames(1);
        Assert.True(Harness.Shows("Player0_nickname  [UILabel] 路人甲"), EngineHost.Look());
        EngineHost.Click("RoomInfo_EnterBtn");
        Assert.True(Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
        Assert.Equal(4, Room("test1").Desk.Id);
        Assert.Equal(1, Room("test1").Station);
    }

    [Fact]
    public void Blacklist_warning_then_sit_anyway_joins_the_clicked_desk()
    {
        EnterRoom("test1");
        Seat(4, 20001, "路人甲");
        lock (Server.Sync) Room("test1").Send(200, (int)MessageID.AssistantID.ReceiveFriendList,
            Wire.Pack(Wire.Make("FriendInfo", "userId", 20001, "userNick", "路人甲", "groupid", 2)));
        EngineHost.RunFrames(5);
        EngineHost.Click("4");
        Assert.True(Until(() => Harness.Shows("路人甲是您的黑名单用户")), EngineHost.Look());
        EngineHost.Click("Tip2_confirm");
        Assert.True(Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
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
        if (refusal != null)
        {
            Assert.True(Until(() => Harness.Shows(refusal)), EngineHost.Look());
            return;
        }
        Assert.True(Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
        Assert.Equal("1234", server.Rooms[0].Passwords[Room(account).Desk.Id]);
    }

    [Fact]
    public void Password_desk_refuses_a_wrong_password_then_takes_the_right_one()
    {
        EnterRoom("test1");
        server.Rooms[0].Passwords[4] = "1234";
        Seat(4, 20001, "路人甲", 1);
        EngineHost.Click("4");
        EngineHost.RunFrames(1);
        Assert.True(Harness.Shows("PassWordTip_input"), EngineHost.Look());
        EngineHost.Type("PassWordTip_input", "9999");
        EngineHost.RunFrames(1);
        EngineHost.Click("PassWordTip_confirm");
        Assert.True(Until(() => Harness.Shows("Tip2_content  [UILabel] 密码错误")), EngineHost.Look());
        EngineHost.Click("4");
        EngineHost.Type("PassWordTip_input", "1234");
        EngineHost.RunFrames(1);
        EngineHost.Click("PassWordTip_confirm");
        Assert.True(Until(() => Application.loadedLevelName == "YBMJMain"), EngineHost.Look());
        Assert.Equal(4, Room("test1").Desk.Id);
    }

    [Fact]
    public void Room_chat_is_sent_and_shown()
    {
        EnterRoom("test1");
        EngineHost.Type("ChatInput", "大家好");
        EngineHost.RunFrames(1);
        EngineHost.Type("ChatInput", "大家好\n");
        Assert.True(Until(() => Harness.Shows("| 大家好 |")), EngineHost.Look());
        Assert.True(Harness.Shows("ChatInput  [UIInput] \n"), EngineHost.Look());
    }

    [Fact]
    public void Back_button_returns_to_the_hall()
    {
        EnterRoom("test1");
        EngineHost.Click("fanhui");
        Assert.True(Until(() => Application.loadedLevelName == "Hall"), EngineHost.Look());
    }
}
