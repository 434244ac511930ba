// Stand-in for the I2 localization plug-in: looks a term up in the plain terms file Languages.csv
// in Application.dataPath, one "term,text" a line.

using System.IO;
using UnityEngine;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>
        /// An unknown term, or a missing terms file, gives null.
        /// </summary>
        public static string Get(string term, bool fixForRTL)
        {
            string path = Path.Combine(Application.dataPath, "Languages.csv");
            if (!File.Exists(path))
            {
                return null;
            }

            foreach (string line in File.ReadLines(path))
            {
                string[] parts = line.Split(new[] { ',' }, 2);
                if (parts.Length == 2 && parts[0] == term)
                {
                    return parts[1];
                }
            }

            return null;
        }
    }
}
