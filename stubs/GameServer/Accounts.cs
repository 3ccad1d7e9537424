// Stand-in game server: the accounts, read from a small text file (accounts.txt beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
    public class Account
    {
        public string Name;
        public string Password;
        public string NickName;
        public int Coins;
        public bool Boy;
        public int Vip;
        public int UserId;
        public int Laba;

        public bool PasswordMatches(string sent)
        {
            // The client sends DataParse.Encrypt(password) (lowercase MD5 hex); a WeChat login sends
            // its credential unchanged.
            return sent == DataParse.Encrypt(Password) || sent == Password;
        }
    }

    public static class Accounts
    {
        public static Dictionary<string, Account> Load(string path)
        {
            Dictionary<string, Account> all = new Dictionary<string, Account>(StringComparer.Ordinal);
            int nextId = 10001;
            foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] c = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                Account a = new Account();
                a.Name = c[0];
                a.Password = c.Length > 1 ? c[1] : string.Empty;
                a.NickName = c.Length > 2 ? c[2] : a.Name;
                a.Coins = c.Length > 3 ? int.Parse(c[3]) : 0;
                a.Boy = c.Length > 4 ? c[4] == "1" : true;
                a.Vip = c.Length > 5 ? int.Parse(c[5]) : 0;
                a.UserId = c.Length > 6 ? int.Parse(c[6]) : nextId;
                nextId = Math.Max(nextId, a.UserId) + 1;
                a.Laba = c.Length > 7 ? int.Parse(c[7]) : 0;
                all[a.Name] = a;
            }
            return all;
        }
    }
}
