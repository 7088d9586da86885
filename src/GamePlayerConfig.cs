using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client settings, read from Resources/Config/GamePlayerConfig (key=value lines).
/// </summary>
public class GamePlayerConfig : Singleton<GamePlayerConfig>
{
    private Dictionary<string, string> values = new Dictionary<string, string>();

    public GamePlayerConfig()
    {
        TextAsset config = Resources.Load("Config/GamePlayerConfig") as TextAsset;
        foreach (string line in config.text.Split('\n'))
        {
            int split = line.IndexOf('=');
            if (split > 0)
            {
                values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
        }
    }

    public static string CitySceneName
    {
        get { return Instance.values["CitySceneName"]; }
    }

    public static string ClientVersion
    {
        get { return Instance.values["ClientVersion"]; }
    }

    public static int IsPlayAnimation
    {
        get { return Instance.GetInteger("IsPlayAnimation"); }
    }

    /// <summary>
    /// Whether the beginner guide may run (GuideState).
    /// </summary>
    public static int Guide
    {
        get { return Instance.GetInteger("Guide"); }
    }

    /// <summary>
    /// 0 for a key that is not set.
    /// </summary>
    public int GetInteger(string key)
    {
        string value;
        return values.TryGetValue(key, out value) ? int.Parse(value) : 0;
    }
}
