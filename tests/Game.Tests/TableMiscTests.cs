// The table's other jobs as a player reaches them: a reconnect to an unfinished hand from the
// lobby (the server keeps the seat of a player who drops mid-hand), auto-play, table chat and its
// cooldown, and the daily missions.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class TableMiscTests : IDisposable
{
    // The room link is closed and any seat the server still keeps for the player is let go.
    public void Dispose()
    {
        Harness.CloseRoomLink();
        lock (GameServer.Server.Sync)
            foreach (GameServer.RoomServer r in Harness.Server().Rooms) r.LetGoKeptSeats();
    }



    static void Deal()
    {
        Harness.SitAtTable("test1");
        EngineHost.Click("zhunbei_button");
        EngineHost.RunFrames(700);
    }

    static int Count(string look, string child)
    {
        return look.Split('\n').Count(l => l.TrimStart().StartsWith(child));
    }

    [Fact]
    public void A_player_who_drops_mid_hand_logs_in_again_and_the_lobby_takes_him_back_to_the_restored_table()
    {
        Deal();
        EngineHost.Click("MySp_0");
        EngineHost.RunFrames(1);
        EngineHost.Click("MySp_0");
        EngineHost.RunFrames(200);
        Assert.True(Harness.Shows("MyOutMJ_0"), EngineHost.Look());
        // The program is closed mid-hand and started again.
        Harness.Restart();
        Harness.CloseRoomLink();
        Harness.Login("test1", "123456");
        EngineHost.RunFrames(300);
        // The lobby went by the room list and the room to the loading scene, and the hand is back:
        // 14 tiles in hand on this seat's turn, 13 on the others, every seat's discard, the walls.
        Assert.Equal("YBMJMain", Application.loadedLevelName);
        string look = EngineHost.Look();
        Assert.Equal(14, Count(look, "MySp_"));
        Assert.Equal(39, Count(look, "RightSP_") + Count(look, "DmSP_") + Count(look, "LeftSP_"));
        Assert.True(new[] { "MyOutMJ_0", "RightOutMJ_0", "DmOutMJ_0", "LeftOutMJ_0" }.All(look.Contains), look);
        Assert.Equal(136 - 52 - 5, Count(look, "MyMJ_") + Count(look, "RightMJ_") + Count(look, "DmMJ_") + Count(look, "LeftMJ_"));
        // Play goes on from there.
        EngineHost.Click("MySp_0");
        EngineHost.RunFrames(1);
        EngineHost.Click("MySp_0");
        EngineHost.RunFrames(200);
        look = EngineHost.Look();
        Assert.True(look.Contains("MyOutMJ_1") && look.Contains("LeftOutMJ_1"), look);
    }

    [Fact]
    public void A_room_link_lost_at_the_table_is_made_again_and_the_hand_restored_in_place()
    {
        Deal();
        SmartFox.Connection.Disconnect();
        Harness.CloseRoomLink();
        EngineHost.RunFrames(300);
        // The room login names the desk kept for the player; the table is cleared and rebuilt once.
        Assert.Equal("YBMJMain", Application.loadedLevelName);
        Assert.Equal(14, Count(EngineHost.Look(), "MySp_"));
        Assert.Equal(39, Count(EngineHost.Look(), "RightSP_") + Count(EngineHost.Look(), "DmSP_") + Count(EngineHost.Look(), "LeftSP_"));
    }

    [Fact]
    public void Auto_play_discards_for_the_player_until_it_is_turned_off()
    {
        Deal();
        EngineHost.Click("Mainbutton");
        EngineHost.RunFrames(2);
        EngineHost.Click("Tuoguan_btn");
        EngineHost.RunFrames(200);
        // On: the server's TuoGuanAction tints the hand and shows the cancel button; turns play by themselves.
        Assert.True(Harness.Shows("MyOutMJ_1"), EngineHost.Look());
        Assert.True(Harness.Shows("tuoguan_button"));
        EngineHost.Click("tuoguan_button");
        EngineHost.RunFrames(100);
        int played = Count(EngineHost.Look(), "MyOutMJ_");
        EngineHost.RunFrames(300);
        // Off: the player's own turn waits again for a click (or the countdown).
        Assert.False(Harness.Shows("tuoguan_button"));
        Assert.Equal(played, Count(EngineHost.Look(), "MyOutMJ_"));
    }

    [Fact]
    public void A_quick_phrase_shows_in_the_bubble_and_history_and_the_next_waits_out_the_cooldown()
    {
        Harness.SitAtTable("test1");
        EngineHost.Click("Quickchat_btn");
        EngineHost.RunFrames(2);
        Assert.Equal(1, Count(EngineHost.Look(), "QucikSp"));
        EngineHost.Click("0");
        EngineHost.RunFrames(10);
        // The server hands the phrase back to the desk: the own bubble and the chat history show it.
        string look = EngineHost.Look();
        Assert.Contains("chattext_0  [TextMesh] 快点吧，我等到花儿都谢了！", look);
        Assert.Contains("快点吧，我等到花儿都谢了！【发自安卓手机】", look.Split('\n').First(l => l.Contains("ChatArea")));
        // Inside the 7 s cooldown the phrase list does not open; the cooldown mask shows.
        EngineHost.Click("Quickchat_btn");
        EngineHost.RunFrames(2);
        Assert.Equal(0, Count(EngineHost.Look(), "QucikSp"));
        Assert.Equal(1, Count(EngineHost.Look(), "lengquezhezhao"));
        EngineHost.RunFrames(360);
        EngineHost.Click("Quickchat_btn");
        EngineHost.RunFrames(2);
        Assert.Equal(1, Count(EngineHost.Look(), "QucikSp"));
        Assert.Equal(0, Count(EngineHost.Look(), "lengquezhezhao"));
    }

    [Fact]
    public void A_room_chat_line_from_a_player_not_in_the_room_list_shows_in_the_table_chat()
    {
        Harness.SitAtTable("test1");
        ToTable((int)RoomDeskID.DeskID.RoomGeneralMsg, GameServer.Wire.Pack(GameServer.Wire.Make("ChatMessageResult", "loginname", "路人甲", "msg", "有人吗")));
        Assert.True(Harness.Until(() => Harness.Shows("[6a9bff]路人甲") && Harness.Shows("[6a9bff]有人吗[-]")), EngineHost.Look());
    }

    static void ToTable(int assistant, byte[] body)
    {
        lock (GameServer.Server.Sync)
            Harness.Server().LoggedIn("test1").Last(x => x.Endpoint is GameServer.RoomServer).Send(301, assistant, body);
    }

    [Fact]
    public void A_finished_daily_mission_is_announced_to_the_server()
    {
        Harness.SitAtTable("test1");
        // The server's mission targets (35), the room's rewards and rounds played (32), then the
        // finished first mission (33, type 2): the client sends the notice as 200/600.
        ToTable(35, GameServer.Wire.Pack(GameServer.Wire.Make("TaskCount", "taskOneCount", 2, "taskTwoCount", 4, "taskThreeCount", 8)));
        ToTable(32, GameServer.Wire.Pack(GameServer.Wire.Make("GameCountRoomConfig", "gameCount", 1, "money_20", 500, "jiangquan_20", 1)));
        EngineHost.RunFrames(5);
        System.IO.TextWriter console = Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        Console.SetOut(System.IO.TextWriter.Synchronized(log));
        GameServer.Server.Quiet = false;
        try
        {
            ToTable(33, new byte[] { 2 });
            // The server logs the notice from its own thread.
            Harness.Until(() => log.ToString().Contains("(test1) 200/600"));
        }
        finally
        {
            GameServer.Server.Quiet = true;
            Console.SetOut(console);
        }
        Assert.Contains("(test1) 200/600", log.ToString());
    }
}
