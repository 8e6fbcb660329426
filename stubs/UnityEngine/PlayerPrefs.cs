// Stand-in for Unity's PlayerPrefs: kept in memory, read from a file when the player starts and
// written back when it quits.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string path;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }

        internal static void Read(string file)
        {
            path = file;
            prefs.Clear();
            if (!File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] p = line.Split('\t');
                if (p[1] == "i")
                {
                    prefs[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                }
                else
                {
                    prefs[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
                }
            }
        }

        internal static void Write()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in prefs)
            {
                string value = p.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : ((float)p.Value).ToString("R", CultureInfo.InvariantCulture);
                lines.Add(p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t" + value);
            }
            File.WriteAllLines(path, lines);
        }
    }
}
