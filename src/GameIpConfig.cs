using System;
using UnityEngine;

/// <summary>
/// Server addresses, read from Resources/Config/GameIpConfig (key=value lines). LocalServer is the
/// login server the client connects to first; LoginServer is the game server that the login server
/// hands out when the player enters a server.
/// </summary>
public class GameIpConfig
{
    public static string LocalServerIp;
    public static int LocalPort;
    public static string LoginServerIp;
    public static int LoginServerPort;
    public static string DownLoadUrl;

    static GameIpConfig()
    {
        TextAsset config = Resources.Load("Config/GameIpConfig") as TextAsset;
        foreach (string line in config.text.Split('\n'))
        {
            string[] pair = line.Trim().Split('=');
            if (pair.Length != 2)
            {
                continue;
            }
            switch (pair[0].Trim())
            {
                case "LocalServerIp": LocalServerIp = pair[1].Trim(); break;
                case "LocalPort": LocalPort = int.Parse(pair[1]); break;
                case "LoginServerIp": LoginServerIp = pair[1].Trim(); break;
                case "LoginServerPort": LoginServerPort = int.Parse(pair[1]); break;
                case "DownLoadUrl": DownLoadUrl = pair[1].Trim(); break;
            }
        }
    }
}
