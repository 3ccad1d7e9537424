// Issue 5: log in through the SmartFox client stand-in and the stand-in server, and reach the lobby.
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Harness.OpenHall, which resets the engine, gives it a fresh PlayerPrefs
/// file and lets go of seats kept from the last hand, so one test's login or saved account never
/// carries into the next; the server itself is shared.
/// </summary>
[Collection("GlobalState")]
public class LobbyLoginTests
{

    // The start again on the same PlayerPrefs file, as the next launch of the program.
    [Fact]
    public void Login_reaches_the_lobby_with_the_servers_data()
    {
        Harness.OpenHall();
        // Server() also writes the server's lobby port into GlobalClass.HallInfo, so the login
        // below goes to the in-process server.
        Harness.Server();
        Harness.Login("test1", "123456");
        string look = EngineHost.Look();
        // IsRequestHallData becomes true only once the lobby data is asked for after a successful
        // login; these tests use it as "logged in".
        Assert.True(GlobalClass.IsRequestHallData, look);
        Assert.Contains("nickname  [UILabel] 玩家一", look);
        Assert.Contains("money  [UILabel] 50,000", look);
        Assert.Contains("btn_name2  [UILabel] 100金币场", look);
        Assert.Contains("btn_name3  [UILabel] 500金币场", look);
        Assert.Contains(GlobalClass.AllGamesInfo, g => g.ID == "20038400");
    }

    /// <summary>
    /// Runs twice: a known account with a wrong password and an unknown account must give the same
    /// tip.
    /// </summary>
    [Theory]
    [InlineData("test1", "654321")]
    [InlineData("nobody", "123456")]
    public void Wrong_password_or_unknown_account_shows_the_tip_and_a_retry_logs_in(string account, string password)
    {
        Harness.OpenHall();
        Harness.Server();
        Harness.Login(account, password);
        Assert.True(Harness.Shows("logTiShi  [UILabel] 您的账号或密码错误！"), EngineHost.Look());
        Assert.False(GlobalClass.IsRequestHallData);
        EngineHost.RunFrames(150); // the tip goes after 2.5 s
        // No OpenHall before the retry: the same form, left by the failed login, must still log
        // in.
        Harness.Login("test1", "123456");
        Assert.True(GlobalClass.IsRequestHallData, EngineHost.Look());
    }

    [Fact]
    public void Remembered_account_fills_the_form_on_the_next_start()
    {
        Harness.OpenHall();
        Harness.Server();
        Harness.Login("test2", "123456");
        Assert.True(GlobalClass.IsRequestHallData, EngineHost.Look());
        // Restart keeps the PrefsPath, so the new start reads back the list the login saved.
        Harness.Restart();
        string look = EngineHost.Look();
        Assert.Contains("username  [UIInput] test2", look);
        Assert.Contains("password  [UIInput] 123456", look);
        // Saved DES-encoded, never in plain text.
        string saved = PlayerPrefs.GetString("playerlogininfolist");
        Assert.DoesNotContain("test2", saved);
        // PlayerLoginInfoList decodes the saved string; its first entry is the account just used.
        Assert.Equal("test2", new PlayerLoginInfoList(saved)[0].Name);
    }

    [Fact]
    public void Unticking_remember_password_keeps_only_the_account()
    {
        Harness.OpenHall();
        Harness.Server();
        // The click unticks the remember-password box before the login, so only the account is
        // saved.
        EngineHost.Click("rempas");
        Harness.Login("test1", "123456");
        Assert.True(GlobalClass.IsRequestHallData, EngineHost.Look());
        Harness.Restart();
        string look = EngineHost.Look();
        Assert.Contains("username  [UIInput] test1", look);
        // The line ends straight after the field's type, meaning the password box is empty; "\r"
        // is stripped so the check holds for either line ending.
        Assert.Contains("password  [UIInput] \n", look.Replace("\r", ""));
        // The box stays unticked on this start: a password typed again is not kept either.
        Harness.Server();
        // Restart does not set the lobby port, so Server() puts it back before the second login.
        Harness.Login("test1", "123456");
        Assert.True(GlobalClass.IsRequestHallData, EngineHost.Look());
        Harness.Restart();
        Assert.Contains("password  [UIInput] \n", EngineHost.Look().Replace("\r", ""));
    }

    [Fact]
    public void Heartbeat_keeps_reaching_the_room_server_and_its_answer_clears_the_miss_count()
    {
        Harness.OpenHall();
        Server server = Harness.Server();
        Harness.Login("test1", "123456");
        EngineHost.Click("Enter1");
        Assert.True(Harness.Until(() => Application.loadedLevelName == "YbmjRoom"), EngineHost.Look());
        Session room;
        // The last room session of test1, read under the server lock because the server changes
        // its sessions from its own threads.
        lock (Server.Sync) room = server.LoggedIn("test1").Last(s => s.Endpoint is RoomServer);
        int before = room.Heartbeats;
        // The heartbeat thread sends every 10 s of real time.
        Assert.True(Harness.Until(() => room.Heartbeats >= before + 2, 12000), "heartbeats: " + room.Heartbeats);
        // The client counts heartbeats not yet answered; back at 0 means the server's answer
        // arrived.
        Assert.True(Harness.Until(() => GlobalClass.HeartReceiveCount == 0));
        Assert.True(room.PeerAlive());
    }

    [Fact]
    public void Losing_the_server_shows_the_dialog_and_confirm_returns_to_login()
    {
        Harness.OpenHall();
        Server server = Harness.Server();
        Harness.Login("test1", "123456");
        // Closing every session of test1 drops the client's links from the server's side.
        lock (Server.Sync) foreach (Session s in server.LoggedIn("test1")) s.Close();
        Assert.True(Harness.Until(() => Harness.Shows("Tip2_content  [UILabel] 网络不给力，请重新登陆...")), EngineHost.Look());
        EngineHost.Click("Tip2_confirm");
        EngineHost.RunFrames(3);
        Assert.False(GlobalClass.IsRequestHallData);
        Assert.True(Harness.Shows("LoginButton"), EngineHost.Look());
        Harness.Server(); // the login panel sets the fixed lobby port again
        Harness.Login("test1", "123456");
        Assert.True(GlobalClass.IsRequestHallData, EngineHost.Look());
    }
}
