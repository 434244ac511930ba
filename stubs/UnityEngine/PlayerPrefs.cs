// Stand-in for the Unity engine's PlayerPrefs, kept in memory: only the members that this project
// calls.

using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

        public static void SetString(string key, string value)
        {
            _strings[key] = value;
        }

        /// <summary>
        /// A missing key gives an empty string.
        /// </summary>
        public static string GetString(string key)
        {
            string value;
            return _strings.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static bool HasKey(string key)
        {
            return _strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            _strings.Remove(key);
        }
    }
}
