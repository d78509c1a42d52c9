// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, the saved settings.
// Kept in a plain text file, one key=value a line, saved on each set, at the path in the environment
// variable PLAYERPREFS or else playerprefs.txt in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != Path)
                {
                    loadedFrom = Path;
                    values = new Dictionary<string, string>();
                    if (File.Exists(loadedFrom))
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(loadedFrom, values.Select(kv => kv.Key + "=" + kv.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }

        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return int.TryParse(GetString(key), out int v) ? v : 0; }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
    }
}
