using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The floating notices over the screen ("not enough gold", "you have unread mail"...). A notice
/// is a server answer's Text table id (negative) or the id of one of the client's own notices in the
/// Message table (positive), filled with its arguments. Notices show one at a time under the UI camera:
/// each stays ShowSeconds, fades out, and the next queued one follows.
/// </summary>
public class MessageTotalMgr : Singleton<MessageTotalMgr>
{
    public const float ShowSeconds = 2f;
    public const float FadeSeconds = 0.5f;

    /// <summary>
    /// Texts waiting for the one on screen to go.
    /// </summary>
    public List<string> Waiting = new List<string>();

    /// <summary>
    /// The notice on screen, or null.
    /// </summary>
    public GameObject Showing;

    /// <summary>
    /// Shows the text of id, formatted with args ({0}, {1}...). With first set it goes before the
    /// notices still waiting.
    /// </summary>
    public void PushMessage(int id, bool first = false, params object[] args)
    {
        string text = id < 0 ? ExlDataMgr.GetText(id) : ExlDataMgr.GetMessage(id);
        if (args != null && args.Length > 0)
        {
            text = string.Format(text, args);
        }
        if (first)
        {
            Waiting.Insert(0, text);
        }
        else
        {
            Waiting.Add(text);
        }
        if (Showing == null)
        {
            ShowNext();
        }
    }

    private void ShowNext()
    {
        if (Waiting.Count == 0)
        {
            return;
        }
        string text = Waiting[0];
        Waiting.RemoveAt(0);
        GameObject parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        GameObject tip = NGUITools.AddChild(parent, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/MessageTip", false, true, true));
        tip.transform.Find("Text").GetComponent<UILabel>().text = text;
        Showing = tip;
        TweenAlpha fade = TweenAlpha.Begin(tip, FadeSeconds, 0f);
        fade.from = 1f;
        fade.delay = ShowSeconds;
        EventDelegate.Add(fade.onFinished, () =>
        {
            Object.Destroy(tip);
            Showing = null;
            ShowNext();
        }, true);
    }
}
