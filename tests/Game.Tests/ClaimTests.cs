// The table's claims, kongs, ready hands and wins, reached as a player reaches them: log in, quick-join
// a desk, ready, a chosen deal (GameServer.Desk.NextDeal). The stand-in players wait (long bot delay) and
// the test pushes what a real server decides, as the server console's `send` does; the client's rules
// decide which buttons it offers. Tiles are hex in deals, decimal in message strings (0x11 = 17).
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class ClaimTests : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    int delay = -1;

    // The server's log (requests it received) is read from the console output.
    public ClaimTests()
    {
        Console.SetOut(TextWriter.Synchronized(log));
    }

    public void Dispose()
    {
        Harness.CloseRoomLink();
        GameServer.Server server = Harness.Server();
        if (delay >= 0) server.Opt.BotDelayMs = delay;
        GameServer.Server.Quiet = true;
        Console.SetOut(console);
    }

    // Sits at the table with the chosen hand (13 tiles, then the first draw) and waits for the draw.
    void Deal(string tiles)
    {
        GameServer.Server server = Harness.Server();
        GameServer.Server.Quiet = false;
        delay = server.Opt.BotDelayMs;
        server.Opt.BotDelayMs = 600000;
        GameServer.Desk.NextDeal = tiles;
        Harness.SitAtTable("test1");
        EngineHost.Click("zhunbei_button");
        EngineHost.RunFrames(800);
    }

    static void Push(YbmjMessageID.ReceiveID id, string name, params object[] fields)
    {
        GameServer.Server server = Harness.Server();
        Harness.Pushed(() =>
        {
            lock (GameServer.Server.Sync)
                foreach (GameServer.Session s in server.LoggedIn("test1").Where(s => s.Endpoint is GameServer.RoomServer))
                    s.Send(302, (int)id, GameServer.Wire.Pack(GameServer.Wire.Make(name, fields)));
        });
    }

    // How many game requests 302/assistant the server received.
    int Sent(int assistant)
    {
        System.Threading.Thread.Sleep(50);
        return Regex.Matches(log.ToString(), @"recv \S+ 302/" + assistant + " ").Count;
    }

    static int Count(string child)
    {
        return EngineHost.Look().Split('\n').Count(l => l.TrimStart().StartsWith(child));
    }

    static bool Shows(string name)
    {
        return EngineHost.Look().Split('\n').Any(l => l.Trim().Split("  ")[0] == name);
    }

    static void Click(string name, int frames = 10)
    {
        EngineHost.Click(name);
        EngineHost.RunFrames(frames);
    }

    static void Discard(string tile)
    {
        Click(tile, 1);
        Click(tile, 100);
    }

    // Another seat draws, then discards `tile`.
    static void OtherDiscards(int seat, int tile)
    {
        Push(YbmjMessageID.ReceiveID.OtherSendPai, "SendOtherPai", "num", seat);
        Push(YbmjMessageID.ReceiveID.ChuPai, "ChuPai", "mjNum", tile, "deskStation", seat);
        EngineHost.RunFrames(60);
    }

    static void Meld(YbmjMessageID.ReceiveID id, int mj1, int mj2)
    {
        Push(id, "LanPaiAction", "mj1", mj1, "mj2", mj2, "deskStation", 0, "lanPaiPiaoTingType", 255);
        EngineHost.RunFrames(300);
    }

    [Fact]
    public void A_discard_is_claimed_by_chow_with_a_choice_pung_or_kong_and_the_meld_is_laid()
    {
        Deal("12,14,15,21,21,21,33,33,35,41,42,43,44,51");
        Discard("single_mj");
        // Only the next seat may chow: the opposite seat's 0x13 offers nothing.
        OtherDiscards(2, 0x13);
        Assert.False(Shows("chi_button"));
        OtherDiscards(3, 0x13);
        Click("chi_button");
        // Two ways to chow (12-14, 14-15): the choice panel.
        Assert.True(Shows("chi2_01") && Shows("chi2_02"), EngineHost.Look());
        Click("chi2_01");
        Assert.Equal(1, Sent(2));
        Meld(YbmjMessageID.ReceiveID.ChiPai, 0x14, 0x15);
        Assert.Equal(3, Count("MyLanPai_"));
        Assert.Equal(11, Count("MySp_"));
        Discard("MySp_10");
        // A pung passed: the pass is sent and the prompt goes.
        OtherDiscards(1, 0x33);
        Assert.True(Shows("peng_button"));
        Click("quxiao_button");
        Assert.Equal(1, Sent(8));
        Assert.False(Shows("peng_button"));
        // Three in hand: pung or kong; the kong is taken.
        OtherDiscards(2, 0x21);
        Assert.True(Shows("peng_button") && Shows("gang_button"));
        Click("gang_button");
        Assert.Equal(1, Sent(4));
        Meld(YbmjMessageID.ReceiveID.MingGang, 0x21, 0x21);
        Assert.Equal(7, Count("MyLanPai_"));
        Assert.Equal(7, Count("MySp_"));
    }

    [Fact]
    public void Three_ways_to_chow_each_offer_their_own_pair_and_a_lapsed_choice_passes_once()
    {
        Deal("12,13,15,16,21,22,24,31,32,35,41,41,43,51");
        Discard("single_mj");
        OtherDiscards(3, 0x14);
        Click("chi_button");
        Assert.True(Shows("chi3_01") && Shows("chi3_02") && Shows("chi3_03"), EngineHost.Look());
        foreach (string choice in new[] { "chi3_01", "chi3_02", "chi3_03" })
            Assert.Equal(2, GameObject.Find(choice).GetComponent<MjValueAttribute>().MjAttributeList.Count);
        // Left alone for the 9 s of the choice, the claim is passed, once.
        EngineHost.RunFrames(800);
        Assert.Equal(1, Sent(8));
    }

    [Fact]
    public void On_the_own_turn_two_concealed_kongs_offer_a_choice_and_a_drawn_fourth_tile_adds_to_the_pung()
    {
        Deal("11,11,21,21,21,21,31,31,31,41,42,43,44,53");
        // A closed hand's kong is offered only when it keeps the hand ready: not here.
        Assert.False(Shows("angang_button") || Shows("koutingangang_button"));
        Discard("single_mj");
        OtherDiscards(1, 0x11);
        Click("peng_button");
        Meld(YbmjMessageID.ReceiveID.PengPai, 0x11, 0x11);
        Discard("MySp_10");
        Push(YbmjMessageID.ReceiveID.MySendPai, "SendPai", "num", 0x31, "shouPai", "33,33,33,33,49,49,49,65,66,67");
        EngineHost.RunFrames(100);
        Click("angang_button");
        Assert.True(Shows("gangduoxuan_01") && Shows("gangduoxuan_02"), EngineHost.Look());
        Click("gangduoxuan_02");
        Assert.Equal(1, Sent(6));
        Assert.False(Shows("gangduoxuan_01"));
        Push(YbmjMessageID.ReceiveID.GeneralMyAnGang, "AnGangAction", "mj1", 0x31, "mj2", 0x31, "mj3", 0x31, "mj4", 0x31, "type", 0, "deskStation", 0, "piaoTingType", 255);
        EngineHost.RunFrames(200);
        Assert.Equal(7, Count("MyLanPai_"));
        Assert.Equal(7, Count("MySp_"));
        // The replacement draw is the pung's fourth tile: an added kong.
        Push(YbmjMessageID.ReceiveID.MySendPai, "SendPai", "num", 0x11, "shouPai", "33,33,33,33,65,66,67");
        EngineHost.RunFrames(100);
        Click("gang_button");
        Assert.Equal(1, Sent(5));
        Meld(YbmjMessageID.ReceiveID.JianGang, 0x11, 0);
        Assert.Equal(1, Count("PengGang_"));
    }

    // A closed hand waiting on 0x19 once the drawn 0x51 goes: ready is declared with that discard.
    void Ready()
    {
        Deal("11,12,13,21,22,23,31,32,33,39,39,39,19,51");
        Click("kouting_button");
        // Tiles that leave no ready hand are greyed and take no click.
        Discard("MySp_0");
        Assert.Equal(0, Sent(9));
        Discard("single_mj");
        Assert.Equal(1, Sent(9));
        Push(YbmjMessageID.ReceiveID.KouTing, "TingPai", "deskStation", 0, "majiang", 0x51, "type", 1, "piaoTingType", 255);
        EngineHost.RunFrames(100);
    }

    [Fact]
    public void Declaring_ready_discards_the_chosen_tile_and_then_the_hand_plays_itself()
    {
        Ready();
        // The server's confirmation makes the client send the held discard.
        Assert.Equal(1, Sent(1));
        Assert.True(Shows("MyOutMJ_0"));
        Push(YbmjMessageID.ReceiveID.MySendPai, "SendPai", "num", 0x41, "shouPai", "17,18,19,33,34,35,49,50,51,57,57,57,25");
        EngineHost.RunFrames(200);
        Assert.Equal(2, Sent(1));
        Assert.True(Shows("MyOutMJ_1"));
    }

    [Fact]
    public void A_self_drawn_win_shows_the_settlement_board_and_continue_readies_again()
    {
        Ready();
        Push(YbmjMessageID.ReceiveID.MySendPai, "SendPai", "num", 0x19, "shouPai", "17,18,19,33,34,35,49,50,51,57,57,57,25");
        EngineHost.RunFrames(100);
        Click("hu_button");
        Assert.Equal(1, Sent(7));
        Push(YbmjMessageID.ReceiveID.ZiMoEnd, "HuPaiEnd", "wDeskStation", 0, "lDeskStation", 255, "laiZi", 0x19,
            "mingGangNum", "0,1,0,0", "anGangNum", "0,0,0,0", "spList", "17,18,19,33,34,35,49,50,51,57,57,57,25",
            "fanNames", "1,2", "fanNums", "2,2", "changPoint", "60,-20,-20,-20", "changeWallet", "1060,99980,99980,99980");
        EngineHost.RunFrames(1000);
        string look = EngineHost.Look();
        // Fan names (kou ting, 2; shou ba yi, 2), the total, the wins and the exposed kongs per seat.
        Assert.Contains("12(Clone)", look);
        Assert.Contains("22(Clone)", look);
        Assert.Contains("zongdianshu  [SpriteText] *4", look);
        Assert.Contains("huStyleEast  [TextMesh] 自摸", look);
        Assert.Contains("gold_East  [SpriteText] 1,060", look);
        Assert.Contains("mg_South  [SpriteText] 1", look);
        Assert.Contains("mg_West  [SpriteText] 0", look);
        Click("jixu_button", 60);
        Assert.False(Shows("jixu_button"));
        Assert.Equal(2, Regex.Matches(log.ToString(), @"recv \S+ 301/54 ").Count);
    }

    [Fact]
    public void A_win_on_a_discard_passed_once_is_not_offered_again_before_the_next_draw()
    {
        Ready();
        OtherDiscards(1, 0x19);
        Assert.True(Shows("hu_button"));
        Click("quxiao_button");
        Assert.Equal(1, Sent(8));
        OtherDiscards(2, 0x19);
        Assert.False(Shows("hu_button"));
        Push(YbmjMessageID.ReceiveID.MySendPai, "SendPai", "num", 0x41, "shouPai", "17,18,19,33,34,35,49,50,51,57,57,57,25");
        EngineHost.RunFrames(200);
        OtherDiscards(1, 0x19);
        Assert.True(Shows("hu_button"), EngineHost.Look());
        Click("hu_button");
        Assert.Equal(1, Sent(13));
        Push(YbmjMessageID.ReceiveID.HuPaiEnd, "HuPaiEnd", "wDeskStation", 0, "lDeskStation", 1, "laiZi", 0x19,
            "mingGangNum", "0,0,0,0", "anGangNum", "0,0,0,0", "spList", "17,18,19,33,34,35,49,50,51,57,57,57,25",
            "fanNames", "1", "fanNums", "2", "changPoint", "20,-20,0,0", "changeWallet", "1020,99980,100000,100000");
        EngineHost.RunFrames(800);
        string look = EngineHost.Look();
        Assert.Contains("huStyleEast  [TextMesh] 胡牌", look);
        Assert.Contains("huStyleSouth  [TextMesh] 点炮", look);
        Assert.True(Shows("jixu_button"), look);
    }

    [Fact]
    public void A_replacement_draw_just_after_another_draw_takes_one_tile_and_the_wall_does_not_drain()
    {
        Deal("12,14,15,21,21,21,33,33,35,41,42,43,44,51");
        Discard("single_mj");
        int wall = Count("MyMJ_") + Count("RightMJ_") + Count("DmMJ_") + Count("LeftMJ_");
        // This seat's draw shows 0.45 s after its message and seat 1's after 0.4 s; seat 1's kong in
        // between makes this seat's draw the replacement from the wall's other end.
        Push(YbmjMessageID.ReceiveID.MySendPai, "SendPai", "num", 0x19, "shouPai", "18,20,21,33,33,33,51,51,53,65,66,67,68");
        Push(YbmjMessageID.ReceiveID.OtherSendPai, "SendOtherPai", "num", 1);
        EngineHost.RunFrames(21);
        Push(YbmjMessageID.ReceiveID.MingGang, "LanPaiAction", "mj1", 0x31, "mj2", 0x31, "deskStation", 1, "lanPaiPiaoTingType", 255);
        EngineHost.RunFrames(300);
        // Two draws: the wall ends at most one tile short of them, where it drained without end before.
        Assert.InRange(Count("MyMJ_") + Count("RightMJ_") + Count("DmMJ_") + Count("LeftMJ_"), wall - 3, wall - 2);
    }
}
