// Issue 6: the lobby's jobs after login (coin room checks, the shop, the App Store recharge), run as
// a player would against the stand-in server; what only a real server decides is sent as its console would.
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test logs in afresh through LogIn; Send plays the server console's "send" to the lobby
/// session and ServerLog captures what the server logs while an action runs.
/// </summary>
[Collection("GlobalState")]
public class LobbyTests : IDisposable
{
    /// <summary>
    /// Set by LogIn; serverLog is replaced on every ServerLog call, so it holds only the last
    /// capture, as read after Buy.
    /// </summary>
    Server server;
    StringWriter serverLog;

    // A new program run before and after each test: nothing is left of a shop, room list or room.
    public void Dispose()
    {
        // Resets the statics a test may fill, so a later test sees no shop, room list, game list
        // or room.
        GlobalClass.IsShop = false;
        GlobalClass.RoomList.Clear();
        GlobalClass.AllGamesInfo.Clear();
        GlobalClass.CurrentRoomInfo = null;
    }

    void LogIn(string account)
    {
        // Runs Dispose first as well, so a test is clean even after a test of another class left
        // these statics filled.
        Dispose();
        Harness.OpenHall();
        server = Harness.Server();
        Harness.Login(account, "123456");
        // Both the wallet label and the coin-room button must show, i.e. the login answer and the
        // room list have both arrived.
        Assert.True(Harness.Until(() => Harness.Shows("money  [UILabel] ") && Harness.Shows("btn_name2  [UILabel] 100金币场")), EngineHost.Look());
        EngineHost.RunFrames(10);
    }

    // What the server's console "send" does: a message to the player's lobby session.
    void Send(string account, int assistant, object body)
    {
        // No body sends an empty payload, an object[] is packed as a list (as for two rooms),
        // anything else as one object.
        byte[] data = body == null ? new byte[0] : body is object[] list ? Wire.PackList(list) : Wire.Pack(body);
        // The player's last lobby session gets the message, with 200 as the first of its two ids.
        lock (Server.Sync) server.LoggedIn(account).Last(s => s.Endpoint is Lobby).Send(200, assistant, data);
    }

    // The server's log lines written while `act` runs (the stand-in logs each shop request).
    string ServerLog(Action act, Func<string, bool> until)
    {
        TextWriter old = Console.Out;
        serverLog = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(serverLog));
        // Quiet off makes the server write its request log to the captured console.
        Server.Quiet = false;
        try
        {
            act();
            // The result of Until is ignored: after at most 200 frames the log is returned whether
            // or not `until` held, and the test's own asserts then fail.
            Harness.Until(() => until(serverLog.ToString()));
            return serverLog.ToString();
        }
        finally
        {
            // The finally restores quiet mode and the console even when `act` throws.
            Server.Quiet = true;
            Console.SetOut(old);
        }
    }

    static object Room(int id, int port)
    {
        // limitMoney 10000 is the threshold the tip in the test quotes; both rooms use the same
        // real room port.
        return Wire.Make("GameRoomInfo", "uRoomID", id, "uGameID", 20038400, "coin", 500, "maxRoomPlayers", 240,
            "szGameRoomName", "中级场", "szServiceIP", "127.0.0.1", "uServicePort", port, "limitMoney", 10000);
    }

    [Fact]
    public void Room_beyond_the_wallet_shows_the_tip_and_the_refused_click_is_not_replayed()
    {
        LogIn("poor");
        int port = server.Rooms[1].Def.Port;
        // Assistant 207 gives the lobby two rooms that need 10000 coins.
        Send("poor", 207, new[] { Room(2, port), Room(5, port) });
        EngineHost.RunFrames(5);
        EngineHost.Click("fangjian_btn3");
        EngineHost.RunFrames(2);
        EngineHost.Click("Enter2");
        Assert.True(Harness.Until(() => Harness.Shows("Tip2_content  [UILabel] 您的金币不足10000,无法进入该房间！")), EngineHost.Look());
        // Coins arrive later: the room is not entered without a new click.
        Send("poor", 231, Wire.Make("LobbyLoginResult", "szName", "poor", "coin", 20000));
        // Assistant 231 raises the wallet to 20000, above the limit, to show the refused click is
        // not retried on its own.
        Assert.True(Harness.Until(() => GlobalClass.CurrentPlayer.WalletMoney == 20000));
        EngineHost.RunFrames(30);
        // No room chosen and still the Hall scene: the earlier click was dropped, not replayed.
        Assert.Null(GlobalClass.CurrentRoomInfo);
        Assert.Equal("Hall", Application.loadedLevelName);
    }

    // Opens the shop, picks a slot and confirms; returns what the server was asked.
    string Buy(int slot)
    {
        EngineHost.Click("ShopBtn");
        // Waits for the goods list, so the slot clicks below land on loaded items.
        Assert.True(Harness.Until(() => Harness.Shows("goods_name  [UILabel] 【五十万金币】")), EngineHost.Look());
        EngineHost.Click("ShopGrid/" + slot);
        EngineHost.RunFrames(3);
        // The log is captured until the server reports it answered the buy request.
        return ServerLog(() => EngineHost.Click("PayPanel/" + slot), log => log.Contains("answer: send"));
    }

    [Theory]
    [InlineData(1, "恭喜您，购买成功！")]
    [InlineData(2, "对不起,您的账户余额不足,是否前往官网充值")]
    [InlineData(6, "您的账号正在游戏中，请等待游戏结束再来购买")]
    public void Shop_buys_the_chosen_slot_and_shows_the_servers_answer(byte result, string tip)
    {
        LogIn("test1");
        Assert.Contains("buy lobby", Buy(7));
        // Read from the capture Buy made: slot 7 asks for one of prop 14 paid with money type 0.
        Assert.Contains("propID=14 num=1 moneyType=0", serverLog.ToString());
        // The buy result goes back as assistant 510; capture ends once the client's 200/515
        // request is logged.
        string log = ServerLog(() => Send("test1", 510, Wire.Make("BuyItemResult", "result", result)), l => l.Contains("200/515"));
        Assert.True(Harness.Until(() => Harness.Shows("Tip2_content  [UILabel] " + tip)), EngineHost.Look());
        // Success asks for the wallet again; a loudspeaker also asks for its count.
        Assert.Equal(result == 1, log.Contains("recv lobby#") && log.Contains("200/232"));
        Assert.Contains("200/515", log);
    }

    [Fact]
    public void Gift_goes_to_the_typed_account_and_a_sex_mismatch_is_queued_as_a_message()
    {
        LogIn("test1");
        // The server shows the gift boxes to this player (giftstatus) and a wallet that affords them.
        Send("test1", 205, Wire.Make("LobbyLoginResult", "szName", "test1", "nickName", "玩家一", "coin", 2000000, "bBoy", 1,
            "dwUserID", 10001, "myHeadLogo", "boyhead_1", "giftstatus", 1));
        Assert.True(Harness.Until(() => GlobalClass.IsShowLiHe == 1));
        EngineHost.Click("ShopBtn");
        Assert.True(Harness.Until(() => Harness.Shows("goods_name  [UILabel] 【金币礼盒】")), EngineHost.Look());
        EngineHost.Click("ShopGrid/5");
        EngineHost.RunFrames(3);
        EngineHost.Type("selectother_input", "test2");
        EngineHost.RunFrames(2);
        string log = ServerLog(() => EngineHost.Click("PayPanel/5"), l => l.Contains("answer: send"));
        Assert.Contains("gift lobby", log);
        // The typed account travels as sendAccount, with friendID left at 0.
        Assert.Contains("propID=8 num=1 moneyType=0 friendID=0 sendAccount=test2", log);
        Send("test1", 512, Wire.Make("BuyItemResult", "result", 1));
        Assert.True(Harness.Until(() => Harness.Shows("Tip2_content  [UILabel] 恭喜您，赠送成功！")), EngineHost.Look());
        // A successful gift shows only the tip and adds nothing to the message box.
        Assert.Equal(0, GlobalClass.MsgBox.MessageCount);
        Send("test1", 512, Wire.Make("BuyItemResult", "result", 5));
        // Result 5 is not just a tip: one message is queued in the message box.
        Assert.True(Harness.Until(() => GlobalClass.MsgBox.MessageCount == 1));
    }

    [Fact]
    public void Short_of_shenqi_the_store_is_asked_and_only_a_reported_purchase_reaches_the_server()
    {
        LogIn("test1");
        string asked = null;
        // A failed store transaction reports the product asked for; the listener keeps its
        // identifier.
        DataEventHandlerFunction failed = e => asked = ((IOSStoreKitResponse)e.data).productIdentifier;
        IOSInAppPurchaseManager.instance.addEventListener("transaction_failed", failed);
        try
        {
            Buy(1);
            // Result 2 (not enough balance) is what makes the client go to the store.
            Send("test1", 510, Wire.Make("BuyItemResult", "result", 2));
            Assert.True(Harness.Until(() => asked != null), EngineHost.Look());
        }
        finally
        {
            // Removed in finally so the listener does not outlive the test on the shared store
            // instance.
            IOSInAppPurchaseManager.instance.removeEventListener("transaction_failed", failed);
        }
        // The stand-in store answered unpaid; a test reports the same product as bought.
        string log = ServerLog(() => IOSInAppPurchaseManager.instance.TestReportPurchase(asked, "receipt-1"), l => l.Contains("app store receipt"));
        // The receipt reaches the server together with prop 3, the product the store was asked
        // for.
        Assert.Contains("propID=3 num=1 receipt=receipt-1", log);
        // Assistant 519 with an empty body is the recharge confirmation that shows the success
        // tip.
        Send("test1", 519, null);
        Assert.True(Harness.Until(() => Harness.Shows("Tip2_content  [UILabel] 恭喜您充值成功！")), EngineHost.Look());
    }

    [Fact]
    public void Friend_row_right_click_opens_the_menu_and_talk_sends_a_private_message_to_the_logged_in_friend()
    {
        // Cleared before login, so friends from an earlier test do not change the 2/2 count.
        GlobalClass.MyFriendList.Clear();
        LogIn("test1");
        // The friend "vip" is logged in on a link of its own.
        SmartFoxClientAPI.SmartFoxClient friend = new SmartFoxClientAPI.SmartFoxClient();
        friend.Connect("127.0.0.1", server.LobbyPort);
        Assert.True(Harness.Until(() => friend.IsConnected()));
        // The friend's own client logs in with the password encrypted as the game client does.
        friend.Login("zone", "vip", DataParse.Encrypt("123456"));
        try
        {
            Assert.True(Harness.Until(() => { lock (Server.Sync) return server.LoggedIn("vip").Count > 0; }));
            // Assistant 408 sends two friends, both with status 1; only vip is really logged in.
            Send("test1", 408, new[] { Wire.Make("FriendInfo", "userId", 10002, "loginName", "test2", "userNick", "玩家二", "groupid", 1, "status", 1),
                Wire.Make("FriendInfo", "userId", 10004, "loginName", "vip", "userNick", "会员玩家", "groupid", 1, "status", 1) });
            Assert.True(Harness.Until(() => Harness.Shows("好友[2/2]")), EngineHost.Look());
            // A left click only selects the row; the right click on the second row opens its menu.
            Harness.Typed("click <friend_buttongrid> #2", "frames 2");
            Assert.False(Harness.Shows("<friend_FM_Talk_btn>"));
            Harness.Typed("rclick <friend_buttongrid> #2", "frames 2", "click <friend_FM_Talk_btn>");
            Assert.True(Harness.Until(() => Harness.Shows("[TextField] <private_chat_none>")), EngineHost.Look());
            Assert.Equal("vip", GlobalClass.LastViewFriendDetail.Value.szName);
            string log = ServerLog(() => Harness.Typed("type <private_chat_none> 你好", "frames 1", "click <chat_enter>"), l => l.Contains("200/411"));
            Assert.Contains("private message lobby", log);
            // The private message goes out as 200/411 addressed to vip.
            Assert.Contains("(vip) 200/411", log);
            Assert.True(Harness.Shows("[Label] 你好"), EngineHost.Look());
        }
        finally
        {
            // The friend's link is closed even if an assert fails, so the server does not keep vip
            // logged in.
            friend.Disconnect();
        }
    }

    [Fact]
    public void Real_name_form_sends_the_typed_name_and_id_and_an_empty_name_shows_the_tip()
    {
        LogIn("test1");
        // Assistant 528 with an empty body opens the real-name form.
        Send("test1", 528, null);
        Assert.True(Harness.Until(() => Harness.Shows("\nShiMTip\n")), EngineHost.Look());
        // Confirming with the name still empty must show the tip and send nothing.
        Harness.Typed("click SM_confirm", "frames 1");
        Assert.True(Harness.Shows("SM_Tip  [UILabel] 请输入正确的姓名信息！"), EngineHost.Look());
        string log = ServerLog(() => Harness.Typed("type shimingusername 张三", "type shimingusershenfen 222401199001010019", "frames 1", "click SM_confirm"),
            l => l.Contains("real-name"));
        Assert.Contains("truename=张三 idNum=222401199001010019", log);
    }

    [Fact]
    public void Coin_ranking_lists_the_accounts_richest_first_with_the_vip_name_in_red()
    {
        LogIn("test1");
        Harness.Typed("click jinbipaiBtn", "frames 2");
        string look = EngineHost.Look();
        // The first row carries an extra child (the sprite line) and the vip's name in red.
        Assert.Contains("JinBiPlayer_rank  [UILabel] 1\n    jinbipaihang_tuhao\n    JinBiPlayer_name  [UILabel] 会员玩家  (colour RGBA(1.000, 0.000, 0.000, 1.000))\n    JinBI_money  [UILabel] 1,000,000\n", look);
        Assert.Contains("JinBiPlayer_rank  [UILabel] 4\n    JinBiPlayer_name  [UILabel] 穷玩家\n    JinBI_money  [UILabel] 100\n", look);
    }

    [Fact]
    public void My_info_shows_the_players_head_and_level_badge()
    {
        LogIn("test1");
        Harness.Typed("click touxiang", "frames 2");
        // The level label shows progress 0 of 100 for this account.
        Assert.Contains("Mydengji_Lable  [UILabel] ([e5d200]0[-]/100)", EngineHost.Look());
        // The level badge's sprite name is checked directly on its UISprite component.
        Assert.Equal("L1", GameObject.Find("myinfo_level").GetComponent<UISprite>().spriteName);
        Assert.NotNull(GameObject.Find("myinfo_head").GetComponent<UISprite>().spriteName);
    }
}
