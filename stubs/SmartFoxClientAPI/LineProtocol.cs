// Stand-in for the SmartFox 1.x wire format: the stubs' own line protocol, shared by the SmartFox
// client stand-in (SmartFoxClient) and the stand-in game server (stubs/GameServer).
// One message a line: a verb, then fields separated by single spaces, each field the base64 of its
// UTF-8 text ("=" for an empty field).
// Client -> server: LOGIN zone name pwd | LOGOUT | AUTOJOIN | XT xtName cmd type param...
// Server -> client: LOGIN ok(1/0) name error | LOGOUT | XT type data | JOIN roomId roomName |
//                   ROOMLIST (roomId roomName)... | USERCOUNT roomId roomName | DEBUG text |
//                   PUBMSG roomId text userId userName (varName varValue)... |
//                   DONE (the server has handled one client line and sent all its replies)
using System;
using System.Collections.Generic;
using System.Text;

namespace SmartFoxClientAPI
{
    public static class LineProtocol
    {
        public static string Encode(string field)
        {
            if (string.IsNullOrEmpty(field))
            {
                return "=";
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(field));
        }

        public static string Decode(string field)
        {
            if (field == "=")
            {
                return string.Empty;
            }
            return Encoding.UTF8.GetString(Convert.FromBase64String(field));
        }

        public static string Build(string verb, params string[] fields)
        {
            StringBuilder sb = new StringBuilder(verb);
            foreach (string f in fields)
            {
                sb.Append(' ').Append(Encode(f));
            }
            return sb.ToString();
        }

        /// <summary>Splits a line into its verb and decoded fields.</summary>
        public static string Parse(string line, out List<string> fields)
        {
            fields = new List<string>();
            string[] parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return string.Empty;
            }
            for (int i = 1; i < parts.Length; i++)
            {
                fields.Add(Decode(parts[i]));
            }
            return parts[0];
        }
    }
}
