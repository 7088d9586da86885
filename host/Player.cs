using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the game as the Unity player does: builds scenes, runs frames, clicks, types and reads the screen.
/// </summary>
public class Player
{
    public const float FrameTime = 1f / 30f;

    /// <summary>Every scene name the game loaded, in order.</summary>
    public List<string> ScenesAsked = new List<string>();

    GameServer.Server server;

    /// <summary>
    /// Resets the engine, starts the game-server stand-in when asked, and loads the "Login" scene.
    /// </summary>
    public static Player Start(bool withServer)
    {
        Player player = new Player();
        Engine.Reset();
        // A new start holds no session of an earlier start in this process (the tests start many).
        Singleton<Game>.Instance.ClearLocalData_bw();
        World.Instance = new World();
        SdkforWin.isPoped = false;
        if (withServer)
        {
            player.server = GameServer.Server.Start(0);
            GameIpConfig.LocalServerIp = "127.0.0.1";
            GameIpConfig.LocalPort = player.server.Port;
            GameIpConfig.LoginServerIp = "127.0.0.1";
            GameIpConfig.LoginServerPort = player.server.Port;
        }
        Engine.SceneBuilder = player.BuildScene;
        Application.LoadLevel("Login");
        return player;
    }

    void BuildScene(string name)
    {
        ScenesAsked.Add(name);
        if (!Scenes.Build(name))
        {
            Console.WriteLine("scene asked for: " + name);
        }
    }

    /// <summary>Runs one frame of game time.</summary>
    public void Frame()
    {
        Engine.Step(FrameTime);
    }

    /// <summary>Runs frames for <paramref name="seconds"/> of game time, paced in real time.</summary>
    public void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / FrameTime);
        Stopwatch clock = new Stopwatch();
        for (int i = 0; i < frames; i++)
        {
            clock.Restart();
            Frame();
            int left = (int)(FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (left > 0)
            {
                Thread.Sleep(left);
            }
        }
    }

    /// <summary>Clicks the object at <paramref name="path"/>; false when it is not there or does not take the click.</summary>
    public bool Click(string path)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            return false;
        }
        return UICamera.Click(go);
    }

    /// <summary>Sets the input's text and submits it; false when there is no active input at <paramref name="path"/>.</summary>
    public bool Type(string path, string text)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            return false;
        }
        UIInput input = go.GetComponent<UIInput>();
        if (input == null)
        {
            return false;
        }
        input.value = text;
        input.Submit();
        return true;
    }

    /// <summary>
    /// The active object along the names of <paramref name="path"/> ("UIRoot/Camera/..."), or null. A
    /// name may end in [k] for the k-th (from 1) of active siblings that share it, as Screen prints.
    /// </summary>
    public GameObject Find(string path)
    {
        string[] names = path.Split('/');
        List<GameObject> level = new List<GameObject>(Engine.Roots());
        GameObject found = null;
        foreach (string part in names)
        {
            string name = part;
            int nth = 1;
            int open = part.LastIndexOf('[');
            if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out nth))
            {
                name = part.Substring(0, open);
            }
            found = null;
            foreach (GameObject go in level)
            {
                if (go.activeInHierarchy && go.name == name && --nth == 0)
                {
                    found = go;
                    break;
                }
            }
            if (found == null)
            {
                return null;
            }
            level = Children(found);
        }
        return found;
    }

    static List<GameObject> Children(GameObject go)
    {
        List<GameObject> children = new List<GameObject>();
        for (int i = 0; i < go.transform.childCount; i++)
        {
            children.Add(go.transform.GetChild(i).gameObject);
        }
        return children;
    }

    /// <summary>Every active object, indented two spaces a level, with what a person sees on it.</summary>
    public string Screen()
    {
        StringBuilder text = new StringBuilder();
        PrintLevel(text, Engine.Roots(), 0);
        return text.ToString();
    }

    void Print(StringBuilder text, GameObject go, int depth, string name)
    {
        text.Append(' ', depth * 2).Append(name).Append(Describe(go)).Append('\n');
        PrintLevel(text, Children(go), depth + 1);
    }

    /// <summary>Prints the active objects of one level; a name that several share gets [k].</summary>
    void PrintLevel(StringBuilder text, List<GameObject> level, int depth)
    {
        level = level.FindAll(go => go.activeInHierarchy);
        foreach (GameObject go in level)
        {
            List<GameObject> same = level.FindAll(other => other.name == go.name);
            Print(text, go, depth, same.Count > 1 ? go.name + "[" + (same.IndexOf(go) + 1) + "]" : go.name);
        }
    }

    static string Describe(GameObject go)
    {
        StringBuilder seen = new StringBuilder();
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            seen.Append(' ').Append(Quote(label.text));
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            seen.Append(' ').Append(sprite.spriteName);
        }
        UITexture texture = go.GetComponent<UITexture>();
        if (texture != null)
        {
            bool named = texture.mainTexture != null && !string.IsNullOrEmpty(texture.mainTexture.name);
            seen.Append(' ').Append(named ? texture.mainTexture.name : "texture");
        }
        UISlider slider = go.GetComponent<UISlider>();
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        if (slider != null)
        {
            seen.Append(' ').Append(slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        else if (bar != null)
        {
            seen.Append(' ').Append(bar.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null)
        {
            seen.Append(toggle.value ? " on" : " off");
        }
        UIInput input = go.GetComponent<UIInput>();
        if (input != null)
        {
            seen.Append(' ').Append(Quote(input.value));
        }
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            seen.Append(" [disabled]");
        }
        if (button != null || go.GetComponent<UIButtonMessage>() != null
            || go.GetComponent<UIEventListener>() != null || go.GetComponent<Collider>() != null)
        {
            seen.Append(" [button]");
        }
        return seen.ToString();
    }

    static string Quote(string s)
    {
        return "\"" + (s ?? "").Replace("\n", "\\n") + "\"";
    }

    /// <summary>Stops the game-server stand-in, if one was started.</summary>
    public void Stop()
    {
        if (server != null)
        {
            server.Stop();
            server = null;
        }
    }
}
