// The table scene ("YBMJMain") as a player reaches it: log in, enter the first room, quick-join a
// desk, then ready, the deal, draws and discards against the stand-in server's stand-in players.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class TableTests : IDisposable
{
    // The room link is closed after each test, and the server is given the time to free the seat.
    public void Dispose()
    {
        Harness.CloseRoomLink();
    }


    static int Count(string look, string child)
    {
        return look.Split('\n').Count(l => l.TrimStart().StartsWith(child));
    }

    [Fact]
    public void Sitting_down_shows_the_desk_and_ready_deals_a_hand_with_walls_and_a_draw()
    {
        Harness.SitAtTable("test1");
        // UserJoin seats everybody on the desk: the stand-in players' names are drawn.
        Assert.True(Harness.Shows("[Label] 陪玩1-2") && Harness.Shows("[Label] 陪玩1-4"), EngineHost.Look());
        EngineHost.Click("zhunbei_button");
        EngineHost.RunFrames(700);
        string look = EngineHost.Look();
        Assert.Equal(13, Count(look, "MySp_"));
        Assert.Contains("single_mj", look);
        Assert.True(Count(look, "MyMJ_") + Count(look, "RightMJ_") + Count(look, "DmMJ_") + Count(look, "LeftMJ_") < 136 - 52, look);
        Assert.False(Harness.Shows("zhunbei_button"));
    }

    [Fact]
    public void Clicking_a_tile_twice_discards_it_and_the_other_seats_discards_follow()
    {
        Harness.SitAtTable("test1");
        EngineHost.Click("zhunbei_button");
        EngineHost.RunFrames(700);
        // Tiles show their face in look: the discard shows the face the clicked tile had.
        string face = EngineHost.Look().Split('\n').First(l => l.Trim().StartsWith("MySp_0  ")).Trim().Substring("MySp_0".Length);
        EngineHost.Click("MySp_0");
        EngineHost.RunFrames(1);
        Assert.False(Harness.Shows("MyOutMJ_0"));
        EngineHost.Click("MySp_0");
        EngineHost.RunFrames(200);
        string look = EngineHost.Look();
        Assert.Contains("MyOutMJ_0" + face, look);
        Assert.Contains("RightOutMJ_0", look);
        Assert.Contains("DmOutMJ_0", look);
        Assert.Contains("LeftOutMJ_0", look);
        // The next draw came back to this seat: 13 tiles in hand plus the drawn one.
        Assert.Equal(13, Count(look, "MySp_"));
        Assert.Contains("single_mj", look);
    }

    [Fact]
    public void The_countdown_discards_by_itself_when_the_player_waits()
    {
        Harness.SitAtTable("test1");
        EngineHost.Click("zhunbei_button");
        EngineHost.RunFrames(700);
        Assert.False(Harness.Shows("MyOutMJ_0"));
        EngineHost.RunFrames(600);
        Assert.True(Harness.Shows("MyOutMJ_0"), EngineHost.Look());
    }

    [Fact]
    public void Left_alone_the_hand_plays_out_to_the_drawn_end_and_idling_after_it_returns_to_the_room()
    {
        Harness.SitAtTable("test1");
        EngineHost.Click("zhunbei_button");
        for (int i = 0; i < 60 && !Harness.Shows("jixu_button"); i++) EngineHost.RunFrames(500);
        // The wall ran out (drawn hand): continue and leave are offered, with a 20 s idle limit.
        Assert.True(Harness.Shows("jixu_button") && Harness.Shows("tuichu_button"), EngineHost.Look());
        EngineHost.RunFrames(1100);
        Assert.Equal("YbmjRoom", Application.loadedLevelName);
        Assert.True(Harness.Shows("由于您长时间未准备，系统已经自动将您请出游戏！"), EngineHost.Look());
    }

    [Fact]
    public void Closing_the_table_leaves_the_desk_back_to_the_room()
    {
        Harness.SitAtTable("test1");
        EngineHost.Click("Main_close");
        EngineHost.RunFrames(50);
        Assert.Equal("YbmjRoom", Application.loadedLevelName);
    }
}
