// Stand-in game server: the game and rooms it offers (the mahjong game 20038400 of the room list).
using System.Collections.Generic;

namespace GameServer
{
    public class RoomDef
    {
        public const int MahjongGameId = 20038400;
        public const string MahjongGameName = "延边麻将";

        public int RoomId;
        public int GameId = MahjongGameId;
        public string Name;
        public int Coin;          // base stake, picks the room tab
        public int LimitMoney;    // coins needed to enter
        public int Tax;           // service fee a hand
        public int MaxPlayers = 240;
        public int Port;          // set when its listener starts
        public bool OneRound;     // a one-round match room (listed only when Options.MatchRoom is set)
        public int Chip;          // a one-round match's starting chips (CircleInfo)

        public static List<RoomDef> All()
        {
            return new List<RoomDef>
            {
                new RoomDef { RoomId = 1, Name = "初级场", Coin = 100, LimitMoney = 1000, Tax = 50 },
                new RoomDef { RoomId = 2, Name = "中级场", Coin = 500, LimitMoney = 10000, Tax = 200 },
                new RoomDef { RoomId = 3, Name = "一圈赛", Coin = 50, LimitMoney = 1000, Tax = 0, OneRound = true, Chip = 1000 },
            };
        }
    }
}
