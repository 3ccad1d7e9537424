// The table's menu jobs as a player reaches them: the loudspeaker, props on the hand, sound and
// skin settings, inviting an idle player. What only a real server decides is sent as its console would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class TableExtrasTests : IDisposable
{
    /// <summary>
    /// Closes the room link after every case, whatever the case's outcome.
    /// </summary>
    public void Dispose()
    {
        Harness.CloseRoomLink();
    }


    /// <summary>
    /// Opens the table's main menu and clicks one of its buttons, running two frames after each
    /// click so the window gets drawn.
    /// </summary>
    static void Menu(string button)
    {
        EngineHost.Click("Mainbutton");
        EngineHost.RunFrames(2);
        EngineHost.Click(button);
        EngineHost.RunFrames(2);
    }

    /// <summary>
    /// Sends from the server on the account's latest session whose endpoint is of the given type,
    /// holding the server's lock.
    /// </summary>
    static void Send(string account, Type endpoint, int main, int assistant, byte[] body)
    {
        lock (GameServer.Server.Sync)
            Harness.Server().LoggedIn(account).Last(x => endpoint.IsInstanceOfType(x.Endpoint)).Send(main, assistant, body);
    }

    /// <summary>
    /// Runs act with the server's console output switched on and collects what it writes into a
    /// string. The writer is synchronized so writes from several threads do not interleave, and
    /// quiet mode and the old console come back even if act throws.
    /// </summary>
    static string ServerLog(Action act)
    {
        System.IO.TextWriter console = Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        Console.SetOut(System.IO.TextWriter.Synchronized(log));
        GameServer.Server.Quiet = false;
        try { act(); }
        finally
        {
            GameServer.Server.Quiet = true;
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Theory]
    [InlineData("test1", "2", false)]
    [InlineData("test2", "0", true)]
    public void The_loudspeaker_window_shows_the_room_logins_count_and_refuses_a_player_with_none(string account, string count, bool refused)
    {
        // The window's label shows 2 for test1 and 0 for test2, and only with 0 does sending bring
        // up the shortfall label.
        Harness.SitAtTable(account);
        Menu("LaBa_btn");
        Assert.True(Harness.Shows("[Window] <LabaBG>\n[Button] <LabaBtn>\n[TextField] <labamessage>: \n[Label] " + count + "\n"), EngineHost.Look());
        EngineHost.Click("<LabaBtn>");
        EngineHost.RunFrames(2);
        Assert.Equal(refused, Harness.Shows("[Label] 您的喇叭数量不足，请到游戏商城购买"));
        // A loudspeaker message broadcast in the room (300/42) goes to the table's chat history.
        Send(account, typeof(GameServer.RoomServer), 300, 42,
            GameServer.Wire.Pack(GameServer.Wire.Make("ChatMessage", "loginname", "会员玩家", "msg", "今晚八点开黑")));
        // The broadcast is drawn with its tag and the text in yellow, with the sender's name on
        // its own label.
        Assert.True(Harness.Until(() => Harness.Shows("【喇叭】[-] |      [ffff00]今晚八点开黑[-]")), EngineHost.Look());
        Assert.True(Harness.Shows("[ffff00]会员玩家"));
    }

    [Fact]
    public void A_tattoo_prop_goes_on_the_hand_once_the_shop_list_names_its_type()
    {
        Harness.OpenHall();
        Harness.Login("test1", "123456");
        // The lobby's shop list (200/502) knows tattoo 20 (type 71), not tattoo 21.
        Send("test1", typeof(GameServer.Lobby), 200, 502, GameServer.Wire.PackList(new object[] {
            GameServer.Wire.Make("EShopPropList", "propID", 20, "categoryID", 7, "propType", 71, "propName", "纹身") }));
        // Waits until the shop list has arrived, so the prop type is known before the table is
        // entered.
        Assert.True(Harness.Until(() => GlobalClass.EShopPropList.Count == 1));
        EngineHost.Click("Enter1");
        EngineHost.RunFrames(60);
        EngineHost.Click("quickjoin");
        EngineHost.RunFrames(100);
        int seat = (int)GlobalClass.CurrentPlayer.DeskIndex;
        Material hand = GameObject.Find("SelfHand").transform.Find("mid").GetComponent<SkinnedMeshRenderer>().material;
        // Prop 21 goes first, and because the shop list lacks it, no decal may appear.
        Send("test1", typeof(GameServer.RoomServer), 301, 9,
            GameServer.Wire.Pack(GameServer.Wire.Make("UserPropInfo", "propInfo", seat + ":21|1")));
        // A condition that never holds makes Until wait its full time, giving the message time to
        // arrive before the null check.
        Harness.Until(() => false);
        Assert.Null(hand.GetTexture("_DecalTex"));
        Send("test1", typeof(GameServer.RoomServer), 301, 9,
            GameServer.Wire.Pack(GameServer.Wire.Make("UserPropInfo", "propInfo", seat + ":20|1")));
        Assert.True(Harness.Until(() => hand.GetTexture("_DecalTex") != null));
        Assert.Equal("Tatto_Man", hand.GetTexture("_DecalTex").name);
    }

    [Fact]
    public void Sound_and_skins_are_set_from_the_menu_and_kept_and_a_short_stored_setting_is_ignored()
    {
        Harness.OpenHall();
        // A stored setting with two fields instead of six is ignored, so music stays at full
        // volume.
        PlayerPrefs.SetString("playerybmjgamesetting", "0|0");
        Harness.SitAtTable("test1");
        Assert.Equal(1f, ConstString.Bgvolume);
        // The sound switch mutes music and effects and stores the six fields.
        Menu("SoundControl");
        // The switch writes all six fields with the first three set to 0, and the music volume
        // drops to 0.
        Assert.Equal("0|0|0|1|1|1", PlayerPrefs.GetString("playerybmjgamesetting"));
        Assert.Equal(0f, GameObject.Find("BackGroundMusic").audio.volume);
        // The settings window's cancel reloads what is stored.
        EngineHost.Click("Main_setting");
        EngineHost.RunFrames(2);
        // A change made while the window is open is undone by cancel, which reloads the stored 0.
        ConstString.Bgvolume = 0.5f;
        EngineHost.Click("<SetCancel>");
        EngineHost.RunFrames(2);
        Assert.Equal(0f, ConstString.Bgvolume);
        Assert.False(Harness.Shows("[Window] <Setupmenu>"));
        Menu("SoundControl");
        // Switching again sets all six fields to 1.
        Assert.Equal("1|1|1|1|1|1", PlayerPrefs.GetString("playerybmjgamesetting"));
        // Tile backs and table cloth go to their next skin, stored as "name,state".
        Menu("MJTex_btn");
        Menu("TableTex_btn");
        Assert.Equal("mj_black,5", PlayerPrefs.GetString("mjbacktexture"));
        Assert.Equal("table_green,0", PlayerPrefs.GetString("desktexture"));
    }

    [Fact]
    public void An_idle_player_in_the_room_is_invited_from_the_table()
    {
        Harness.SitAtTable("test1");
        Menu("Yaoqing_btn");
        Assert.True(Harness.Shows("[Label] 房间里没有空闲的玩家"), EngineHost.Look());
        // Someone enters the room and sits nowhere: the window lists him; the invitation goes as 200/418.
        Send("test1", typeof(GameServer.RoomServer), 300, 14,
            GameServer.Wire.Pack(GameServer.RoomServer.Player(10002, "test2", "玩家二", false, 50000, 0)));
        Assert.True(Harness.Until(() => Harness.Shows("[Button] 邀请 玩家二")), EngineHost.Look());
        // The click runs inside ServerLog so the server's record of test1 sending 200/418 can be
        // checked.
        string log = ServerLog(() =>
        {
            EngineHost.Click("邀请 玩家二");
            EngineHost.RunFrames(1);
            Harness.Until(() => false);
        });
        Assert.Contains("(test1) 200/418", log);
    }
}
