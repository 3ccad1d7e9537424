// Drives the program as its start does: the start's own scene set-up, frames, and the host's
// click/type/look; the stand-in server runs in-process on free loopback ports.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
    static GameServer.Server server;

    public static void OpenHall()
    {
        new SmartFox().DisConnectServer();
        EngineHost.Reset();
        EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        GlobalClass.IsRequestHallData = false;
        EngineHost.BuildScene = Scenes.Build;
        // A hand left unfinished by the last test keeps its seat: let it go, so a login starts afresh.
        lock (GameServer.Server.Sync) foreach (GameServer.RoomServer r in Server().Rooms) r.LetGoKeptSeats();
        EngineHost.LoadLevel("Hall");
        EngineHost.RunFrames(2);
        GlobalClass.HallInfo.port = server.LobbyPort;
    }

    // The lobby port is fixed in LoginClass (9345); the test points it at its own server.
    public static GameServer.Server Server()
    {
        if (server == null)
        {
            GameServer.Server.Quiet = true;
            server = new GameServer.Server(new GameServer.Options
            {
                LobbyPort = 0, RoomPortBase = 0, BotDelayMs = 0, Seed = 1,
                AccountsPath = Path.Combine(AppContext.BaseDirectory, "accounts.txt")
            });
            server.Start();
        }
        GlobalClass.HallInfo.port = server.LobbyPort;
        return server;
    }

    public static void Login(string account, string password)
    {
        EngineHost.Type("username", account);
        EngineHost.Type("password", password);
        EngineHost.RunFrames(1);
        EngineHost.Click("LoginButton");
        EngineHost.RunFrames(30);
    }

    // The program closed (both links drop) and started again: statics of a fresh start, the same
    // PlayerPrefs file, the Hall scene.
    public static void Restart()
    {
        string prefs = EngineHost.PrefsPath;
        if (SmartFox.Connection.IsConnected()) SmartFox.Connection.Disconnect();
        new SmartFox().DisConnectServer();
        EngineHost.Reset();
        EngineHost.PrefsPath = prefs;
        GlobalClass.CurrentPlayer.DeskIndex = DeskPosition.Init;
        GlobalClass.IsRequestHallData = false;
        EngineHost.BuildScene = Scenes.Build;
        EngineHost.LoadLevel("Hall");
        EngineHost.RunFrames(2);
    }

    // Runs frames until done holds (the server answers from its own threads), at most `frames`.
    public static bool Until(Func<bool> done, int frames = 200)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineHost.RunFrames(1);
            Thread.Sleep(2);
        }
        return done();
    }

    // Runs `send` (the server sends on the room link) and waits until the client's link has queued what came.
    public static void Pushed(Action send)
    {
        System.Collections.ICollection queue = (System.Collections.ICollection)typeof(SmartFoxClientAPI.SmartFoxClient)
            .GetField("events", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(SmartFox.Connection);
        int before = queue.Count;
        send();
        for (int i = 0; i < 500 && queue.Count <= before; i++) Thread.Sleep(10);
    }

    // Login, the lobby's first coin room, quick join: the table scene.
    public static void SitAtTable(string account)
    {
        OpenHall();
        Login(account, "123456");
        EngineHost.Click("Enter1");
        EngineHost.RunFrames(60);
        EngineHost.Click("quickjoin");
        EngineHost.RunFrames(100);
        Assert.Equal("YBMJMain", Application.loadedLevelName);
    }

    // Closes the room link if it is open and waits until the server has let test1's room session go.
    public static void CloseRoomLink()
    {
        if (SmartFox.Connection.IsConnected()) SmartFox.Connection.Disconnect();
        for (int i = 0; i < 200; i++)
        {
            lock (GameServer.Server.Sync)
                if (!Server().LoggedIn("test1").Any(s => s.Endpoint is GameServer.RoomServer)) return;
            Thread.Sleep(10);
        }
    }

    // Typed commands of the start (run/Program.cs), one a line.
    public static void Typed(params string[] lines)
    {
        foreach (string line in lines) global::Program.Command(line);
    }

    public static bool Shows(string line)
    {
        return EngineHost.Look().Contains(line);
    }
}
