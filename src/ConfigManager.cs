/*
 * Parses the config text asset once, when the singleton is created, into a flat map keyed
 * "section/key". Getters read that map: a missing key gives empty text, and a missing or
 * non-numeric area id gives -1.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings from Resources/config.ini ([Section] and key=value lines).
/// </summary>
public class ConfigManager : ManagerTemplate<ConfigManager>
{
    Dictionary<string, string> values = new Dictionary<string, string>();

    public ConfigManager()
    {
        string section = "";
        foreach (string raw in ((TextAsset)Resources.Load("config")).text.Split('\n'))
        {
            string line = raw.Trim();
            // Keys that come before the first header get an empty section prefix, as in "/name". A
            // line with no '=', or with '=' first, is skipped. A later duplicate overwrites an
            // earlier one.
            int index = line.IndexOf('=');
            if (line.StartsWith("["))
            {
                // Only bracket characters at the ends are trimmed, so "[Server]" gives "Server".
                section = line.Trim('[', ']');
            }
            else if (index > 0)
            {
                // Only the first '=' splits the line, so "url=a=b" stores "a=b". Spaces around '='
                // stay: "k = v" stores key "k " and value " v".
                values[section + "/" + line.Substring(0, index)] = line.Substring(index + 1);
            }
        }
    }

    public string GetValue(string section, string key)
    {
        string value;
        return values.TryGetValue(section + "/" + key, out value) ? value : string.Empty;
    }

    int GetAreaID(string key)
    {
        int id;
        return int.TryParse(GetValue("Server", key), out id) ? id : -1;
    }

    public int GetServerAreaID()
    {
        return GetAreaID("AreaID");
    }

    public int GetBestServerAreaID()
    {
        return GetAreaID("BestAreaID");
    }

    public int GetTestServerAreaID()
    {
        return GetAreaID("TestAreaID");
    }

    public string GetLoginIPAllowanceCheckURL()
    {
        return GetValue("Login", "AllowanceCheckURL");
    }
}
