// Stand-in for the Unity engine's PlayerPrefs: kept in a text file (EngineHost.PrefsPath), one
// "key<TAB>kind<TAB>value" line per entry, loaded on first use and saved on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static Dictionary<string, KeyValuePair<char, string>> data;

        internal static void Unload() { data = null; }

        static Dictionary<string, KeyValuePair<char, string>> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, KeyValuePair<char, string>>();
                if (File.Exists(EngineHost.PrefsPath))
                    foreach (string line in File.ReadAllLines(EngineHost.PrefsPath, Encoding.UTF8))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3 && p[1].Length == 1) data[Unescape(p[0])] = new KeyValuePair<char, string>(p[1][0], Unescape(p[2]));
                    }
                return data;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, KeyValuePair<char, string>> e in Data)
                sb.Append(Escape(e.Key)).Append('\t').Append(e.Value.Key).Append('\t').Append(Escape(e.Value.Value)).Append('\n');
            string dir = Path.GetDirectoryName(Path.GetFullPath(EngineHost.PrefsPath));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(EngineHost.PrefsPath, sb.ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// Each set writes the whole file at once, as does each successful DeleteKey. Unity instead
        /// keeps changes in memory and writes them to disk on Save or when the application quits.
        /// </summary>
        static void Set(string key, char kind, string value) { Data[key] = new KeyValuePair<char, string>(kind, value); Save(); }
        static string Get(string key, char kind)
        {
            KeyValuePair<char, string> v;
            return Data.TryGetValue(key, out v) && v.Key == kind ? v.Value : null;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
    }
}
