// Stand-in game server: request IDs the table code names through constants of other files
// (YbmjDataClass.MainCode/GameMsg, MessageID.AssistantID.ASS_USER_LEFT).
// They are looked up by name so the server follows whatever values the game defines.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GameServer
{
    public static class Ids
    {
        public static int GameMain = Find("YbmjDataClass+MainCode", "MAINCODE", 302);
        public static int GameStartRequest = Find("YbmjDataClass+GameMsg", "EUI_UP_GAMESTART", -1);
        public static int PassRequest = Find("YbmjDataClass+GameMsg", "EUI_UP_MJLanePass", -1);
        public static int ReadyMain = (int)RoomDeskID.DeskID.DeskID_ID;
        public static int ReadyAssistant = (int)YbmjMessageID.RequestID.ASS_REQUEST_READY;
        public static int UserLeft = Find("MessageID+AssistantID", "ASS_USER_LEFT", (int)RoomDeskID.RequestID.ASS_REQUEST_LEFT);

        static int Find(string typeName, string member, int fallback)
        {
            Type t = typeof(DataParse).Assembly.GetType(typeName, false);
            if (t == null)
            {
                return fallback;
            }
            if (t.IsEnum)
            {
                foreach (string n in Enum.GetNames(t))
                {
                    if (n == member) return Convert.ToInt32(Enum.Parse(t, n));
                }
                return fallback;
            }
            FieldInfo f = t.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            if (f != null)
            {
                return Convert.ToInt32(f.GetValue(null));
            }
            PropertyInfo p = t.GetProperty(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            return p != null ? Convert.ToInt32(p.GetValue(null)) : fallback;
        }
    }
}
