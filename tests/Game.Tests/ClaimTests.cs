// The table's claims, kongs, ready hands, wins and settlement, reached as a player reaches them: log
// in, quick-join a desk, ready, a chosen deal (GameServer.Desk.NextDeal). The stand-in players wait
// (long bot delay), and the test pushes what a real server decides, as the server console's `send` does.
using System;
using System.IO;
using System.Linq;
using SmartFoxClientAPI;
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class ClaimTests : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    int delay;

    public ClaimTests()
    {
        Console.SetOut(TextWriter.Synchronized(log));
        GameServer.Server.Quiet = false;
    }

    public void Dispose()
    {
        SmartFoxClient room = SmartFox.Connection;
        if (room.IsConnected()) room.Disconnect();
        GameServer.Server server = Harness.Server();
        for (int i = 0; i < 200; i++)
        {
            lock (GameServer.Server.Sync)
                if (!server.LoggedIn("test1").Any(s => s.Endpoint is GameServer.RoomServer)) break;
            System.Threading.Thread.Sleep(10);
        }
        server.Opt.BotDelayMs = delay;
        GameServer.Server.Quiet = true;
        Console.SetOut(console);
    }

    // Sits at the table with the chosen hand (hex tiles, 13, then the player's first draw) and waits for the draw.
    void Deal(string tiles)
    {
        Harness.OpenHall();
        GameServer.Server server = Harness.Server();
        delay = server.Opt.BotDelayMs;
        server.Opt.BotDelayMs = 600000;
        GameServer.Desk.NextDeal = tiles;
        Harness.Login("test1", "123456");
        EngineHost.Click("Enter1");
        EngineHost.RunFrames(60);
        EngineHost.Click("quickjoin");
        EngineHost.RunFrames(100);
        EngineHost.Click("zhunbei_button");
        EngineHost.RunFrames(700);
    }

    static void Push(int assistant, string name, params object[] fields)
    {
        GameServer.Server server = Harness.Server();
        lock (GameServer.Server.Sync)
            foreach (GameServer.Session s in server.LoggedIn("test1").Where(s => s.Endpoint is GameServer.RoomServer))
                s.Send(302, assistant, GameServer.Wire.Pack(GameServer.Wire.Make(name, fields)));
        System.Threading.Thread.Sleep(50);
    }

    bool Sent(int assistant)
    {
        System.Threading.Thread.Sleep(50);
        return log.ToString().Contains(") 302/" + assistant + " (");
    }

    static int Count(string child)
    {
        return EngineHost.Look().Split('\n').Count(l => l.TrimStart().StartsWith(child));
    }

    // Seat 1 discards: the player discards first (the draw), then seat 1 draws and discards `tile`.
    static void OtherDiscards(int seat, int tile)
    {
        Push((int)YbmjMessageID.ReceiveID.OtherSendPai, "SendOtherPai", "num", seat);
        Push((int)YbmjMessageID.ReceiveID.ChuPai, "ChuPai", "mjNum", tile, "deskStation", seat);
        EngineHost.RunFrames(60);
    }

    static void Discard(string tile)
    {
        EngineHost.Click(tile);
        EngineHost.RunFrames(1);
        EngineHost.Click(tile);
        EngineHost.RunFrames(100);
    }

    [Fact]
    public void Peng_scratch()
    {
        Deal("11,11,15,19,23,27,29,33,36,39,41,42,43,53");
        Discard("MySp_12");
        OtherDiscards(1, 0x11);
        Console.SetOut(console);
        Console.WriteLine(log.ToString());
        Console.WriteLine(EngineHost.Look());
    }
}
