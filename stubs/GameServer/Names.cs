// Stand-in game server: the name the client's dispatcher gives a main/assistant ID pair (for the log).
using System;

namespace GameServer
{
    public static class Names
    {
        public static string Of(int mainId, int assistantId)
        {
            Type e;
            if (mainId == 100 || mainId == 200) e = typeof(MessageID.AssistantID);
            else if (mainId == 300) e = typeof(RoomDeskID.RoomID);
            else if (mainId == 301) e = typeof(RoomDeskID.DeskID);
            else e = typeof(YbmjMessageID.ReceiveID);
            return Enum.GetName(e, assistantId) ?? "?";
        }
    }
}
