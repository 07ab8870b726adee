/*
 * Reads Resources/OT once, when the static instance is built. For each line it stores the text
 * after the first '=' under the text before it. Lines with no key before the '=' are skipped, and
 * a repeated key keeps its last value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZALMERIOEngine.Managers
{
    /// <summary>
    /// UI strings from Resources/OT.txt, one key=value a line; a missing key reads as itself.
    /// </summary>
    public class OTManager
    {
        public static OTManager instance = new OTManager();
        Dictionary<string, string> texts = new Dictionary<string, string>();

        OTManager()
        {
            foreach (string line in ((TextAsset)Resources.Load("OT")).text.Split('\n'))
            {
                int index = line.IndexOf('=');
                if (index > 0)
                {
                    texts[line.Substring(0, index)] = line.Substring(index + 1).TrimEnd('\r');
                }
            }
        }

        public string GetOT(string key, params object[] args)
        {
            string text;
            // The found text passes through string.Format, so "Lv {0}" with 5 gives "Lv 5".
            return texts.TryGetValue(key, out text) ? string.Format(text, args) : key;
        }

        public static string Get(string key)
        {
            return instance.GetOT(key);
        }
    }
}
