// Parts joined to the program (issue 10): the web pages the login panel calls, served by the
// stand-in server's Web.cs at the address src/Config/UrlConfig.xml gives.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class PartsTests
{
    // Frames take no time in the engine host while a web reply does: run frames until it came.
    static bool FramesUntil(Func<bool> done)
    {
        for (int i = 0; i < 250 && !done(); i++)
        {
            EngineHost.RunFrames(1);
            Thread.Sleep(20);
        }
        return done();
    }

    static bool Active(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    [Fact]
    public void VersionCheckAtLoginPromptsForcedUpdateWhenServerMajorIsNewer()
    {
        GameServer.Server server = Harness.Server();
        server.Opt.AppVersion = "2.0";
        try
        {
            Harness.OpenHall();
            Assert.True(FramesUntil(() => Active("banbenTip")));
            Assert.False(Active("hulue"));
        }
        finally
        {
            server.Opt.AppVersion = "1.1";
        }
    }

    [Fact]
    public void RegistrationChecksIdCardThenRegistersAccountThatCanLogIn()
    {
        GameServer.Server server = Harness.Server();
        string name = "reg" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Harness.OpenHall();
        EngineHost.Click("zhuche");
        EngineHost.RunFrames(1);
        EngineHost.Type("zhuche_Username", name);
        EngineHost.Type("zhuche_Nickname", "nick" + name);
        EngineHost.Type("zhuche_PassWord", "654321");
        EngineHost.Type("zhuche_PassWord_confirm", "110105194912310021");
        EngineHost.RunFrames(1);
        EngineHost.Click("zhucheBtn");
        EngineHost.RunFrames(2);
        Assert.True(Harness.Shows("身份证信息验证失败"));
        Assert.False(server.Accounts.ContainsKey(name));

        EngineHost.Type("zhuche_PassWord_confirm", "11010519491231002X");
        EngineHost.RunFrames(1);
        EngineHost.Click("zhucheBtn");
        EngineHost.RunFrames(1);
        Assert.True(FramesUntil(() => Active("zhucechenggong")));
        Assert.True(server.Accounts.ContainsKey(name));

        // The same account again: the page answers "taken" and the panel says so.
        EngineHost.RunFrames(120);
        EngineHost.Click("zhuche");
        EngineHost.RunFrames(1);
        EngineHost.Type("zhuche_Username", name);
        EngineHost.Type("zhuche_Nickname", "other" + name);
        EngineHost.Type("zhuche_PassWord", "654321");
        EngineHost.Type("zhuche_PassWord_confirm", "11010519491231002X");
        EngineHost.RunFrames(1);
        EngineHost.Click("zhucheBtn");
        EngineHost.RunFrames(1);
        Assert.True(FramesUntil(() => Harness.Shows("该账号已被使用")));

        Harness.Server();
        Harness.Login(name, "654321");
        Assert.True(FramesUntil(() => GlobalClass.IsRequestHallData));
    }

    // The lobby draws the friends panel, the toolbar and the notice box beside its other IMGUI parts.
    [Fact]
    public void LobbyShowsFriendListFromServerAndToolbarOpensSettingsForm()
    {
        Harness.OpenHall();
        GlobalClass.MyFriendList.Clear();
        GlobalClass.MyBlackList.Clear();
        GameServer.Server server = Harness.Server();
        Harness.Login("test1", "123456");
        Assert.True(FramesUntil(() => GlobalClass.IsRequestHallData));
        lock (GameServer.Server.Sync)
            foreach (GameServer.Session s in server.LoggedIn("test1"))
                s.Send(200, (int)MessageID.AssistantID.ReceiveFriendList,
                    GameServer.Wire.Pack(GameServer.Wire.Make("FriendInfo", "userId", 10002, "loginName", "test2", "userNick", "玩家二", "groupid", 1, "status", 1)));
        Assert.True(FramesUntil(() => Harness.Shows("好友[1/1]")), EngineHost.Look());

        Assert.False(Harness.Shows("<bt_setting>"));
        EngineHost.Click("<bt_menu>");
        EngineHost.RunFrames(2);
        EngineHost.Click("<bt_setting>");
        EngineHost.RunFrames(2);
        Assert.True(Harness.Shows("<bt_confirm>"));
        EngineHost.Click("<bt_confirm>");
        EngineHost.RunFrames(2);
        Assert.False(Harness.Shows("<bt_confirm>"));
    }

    // Logs test1 in and returns its lobby session on the stand-in server.
    static GameServer.Session LobbyOf(GameServer.Server server)
    {
        Harness.Login("test1", "123456");
        Assert.True(FramesUntil(() => GlobalClass.IsRequestHallData));
        lock (GameServer.Server.Sync) return server.LoggedIn("test1").FindLast(s => s.Endpoint is GameServer.Lobby);
    }

    // The lobby fetches the banner ads from the stand-in's page; quitting (the engine's
    // OnApplicationQuit) is cancelled and opens the exit dialog, whose buttons cancel or quit.
    [Fact]
    public void LobbyLoadsBannerAdsAndExitDialogCancelsOrQuits()
    {
        Harness.OpenHall();
        int ads = GlobalClass.AdvertisList.GetCount();
        LobbyOf(Harness.Server());
        Assert.True(FramesUntil(() => GlobalClass.AdvertisList.GetCount() == ads + 2));

        GameObject hall = GameObject.Find("Hall");
        hall.SendMessage("OnApplicationQuit");
        EngineHost.RunFrames(1);
        Assert.True(Harness.Shows("<bt_qx>"));
        EngineHost.Click("<bt_qx>");
        EngineHost.RunFrames(2);
        Assert.False(Harness.Shows("<bt_qx>"));
        Assert.False(EngineHost.QuitRequested);

        hall.SendMessage("OnApplicationQuit");
        EngineHost.RunFrames(1);
        EngineHost.Click("<bt_exit>");
        EngineHost.RunFrames(2);
        Assert.True(EngineHost.QuitRequested);
        Assert.False(Harness.Shows("<bt_qx>"));
    }

    // Replies queued in GlobalClass.MsgBox (here the friend search's "no such player") are drawn
    // in the lobby and closed by their button; while one is up, quitting opens no exit dialog.
    [Fact]
    public void LobbyDrawsQueuedMessageUntilClosed()
    {
        Harness.OpenHall();
        GameServer.Session lobby = LobbyOf(Harness.Server());
        lock (GameServer.Server.Sync)
            lobby.Send(200, (int)MessageID.AssistantID.ReceiveAddFriendOK,
                GameServer.Wire.Pack(GameServer.Wire.Make("AddFriendRequestSuccess", "result", 3, "nickName", "nobody")));
        Assert.True(FramesUntil(() => Harness.Shows("您要添加的玩家不存在！！")));
        GameObject.Find("Hall").SendMessage("OnApplicationQuit");
        EngineHost.RunFrames(1);
        Assert.False(Harness.Shows("<bt_qx>"));
        EngineHost.Click("<bt_close>");
        EngineHost.RunFrames(2);
        Assert.False(Harness.Shows("您要添加的玩家不存在！！"));
        Assert.Equal(0, GlobalClass.MsgBox.MessageCount);
    }
}
