// Drives the program as its start does: the start's own scene set-up, frames, and the host's
// click/type/look; the stand-in server runs in-process on free loopback ports.
using System;
using System.IO;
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

    public static bool Shows(string line)
    {
        return EngineHost.Look().Contains(line);
    }
}
