// Stand-in for the Unity engine: PlayerPrefs, kept in a plain "key=value" file that the host names.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                    values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        /// <summary>
        /// Only Save writes the file here, whereas Unity also writes prefs to disk when the
        /// application quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
    }
}
