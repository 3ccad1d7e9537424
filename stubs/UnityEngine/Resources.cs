// Stand-in for the Unity engine's Resources: no asset files exist, so Load gives a blank placeholder asset
// named after the path; its type is the requested one, else taken from resource-folders.txt (shipped data).
// A GameObject placeholder is a prefab template outside the scene; Instantiate clones it into the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static List<KeyValuePair<string, Type>> folders;

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        /// <summary>
        /// When nothing exists at the path, this stub still gives a blank placeholder made on the
        /// spot, unlike Unity, whose Load gives null. A repeat call with the same type and path
        /// gives the cached placeholder as long as it has not been destroyed.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type t = systemTypeInstance;
            if (t == null || t == typeof(Object)) t = FolderType(path);
            if (t == typeof(Texture)) t = typeof(Texture2D);
            if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) t = typeof(GameObject);
            string key = t.FullName + "|" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(Component).IsAssignableFrom(t))
            {
                GameObject prefab = new GameObject(name, true);
                o = prefab.GetComponent(t);
            }
            else if (t == typeof(GameObject)) o = new GameObject(name, true);
            else
            {
                try { o = (Object)Activator.CreateInstance(t, true); }
                catch (Exception) { return null; }
                o.name = name;
            }
            cache[key] = o;
            return o;
        }
        /// <summary>
        /// Nothing is unloaded here, and the operation comes back already finished. Unity instead
        /// frees the assets that nothing references and finishes the operation later.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }

        static Type FolderType(string path)
        {
            if (folders == null) folders = ReadFolders();
            Type best = typeof(Texture2D);
            int len = -1;
            foreach (KeyValuePair<string, Type> f in folders)
                if (path.StartsWith(f.Key, StringComparison.Ordinal) && f.Key.Length > len) { best = f.Value; len = f.Key.Length; }
            return best;
        }

        static List<KeyValuePair<string, Type>> ReadFolders()
        {
            List<KeyValuePair<string, Type>> list = new List<KeyValuePair<string, Type>>();
            string text = null;
            Assembly a = typeof(Resources).Assembly;
            foreach (string n in a.GetManifestResourceNames())
                if (n.EndsWith("resource-folders.txt"))
                    using (StreamReader r = new StreamReader(a.GetManifestResourceStream(n))) text = r.ReadToEnd();
            if (text == null)
            {
                string found = Path.Combine(AppContext.BaseDirectory, "resource-folders.txt");
                foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (DirectoryInfo d = new DirectoryInfo(start); !File.Exists(found) && d != null; d = d.Parent)
                        found = Path.Combine(d.FullName, "stubs", "UnityEngine", "resource-folders.txt");
                if (File.Exists(found)) text = File.ReadAllText(found);
            }
            if (text == null) { Debug.LogWarning("resource-folders.txt not found: Resources.Load gives Texture2D"); return list; }
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                int sp = line.IndexOf(' ');
                if (line.Length == 0 || line[0] == '#' || sp < 0) continue;
                Type t = typeof(Object).Assembly.GetType("UnityEngine." + line.Substring(0, sp));
                if (t != null) list.Add(new KeyValuePair<string, Type>(line.Substring(sp + 1), t));
            }
            return list;
        }
    }
}
