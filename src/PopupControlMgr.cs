using System.Collections.Generic;

/// <summary>
/// The windows that open by themselves (Game.PopupControlMgr): offers and notices wait in a queue
/// and show one after another.
/// </summary>
public class PopupControlMgr
{
    /// <summary>
    /// True while windows may open by themselves.
    /// </summary>
    public bool IsOpen = true;

    /// <summary>
    /// True while a window that opened by itself (the base's level-up reward) is on screen.
    /// </summary>
    public bool NowOpen;

    /// <summary>
    /// The waiting windows by kind (4 a pay offer): each kind's arguments, oldest first. A kind
    /// with nothing waiting has no entry, so Count is the number of kinds waiting.
    /// </summary>
    public Dictionary<int, List<object[]>> PopupDic = new Dictionary<int, List<object[]>>();

    /// <summary>
    /// Queues a window: info[0] its kind, the rest its arguments. The same window (same kind and
    /// arguments) is queued only once.
    /// </summary>
    public void SetPopInfo(object[] info)
    {
        int kind = (int)info[0];
        List<object[]> waiting;
        if (!PopupDic.TryGetValue(kind, out waiting))
        {
            waiting = new List<object[]>();
            PopupDic[kind] = waiting;
        }
        foreach (object[] queued in waiting)
        {
            if (SameInfo(queued, info))
            {
                return;
            }
        }
        waiting.Add(info);
    }

    /// <summary>
    /// The player closed the window that opened by itself: it is no longer on screen, and the
    /// oldest waiting window of the first kind shows and leaves the queue (4: the pay offer's
    /// full-screen window). True when no other window waits, so the caller may go on to the
    /// window the player asked for.
    /// </summary>
    public bool IsGoOn()
    {
        NowOpen = false;
        foreach (KeyValuePair<int, List<object[]>> waiting in PopupDic)
        {
            object[] info = waiting.Value[0];
            waiting.Value.RemoveAt(0);
            if (waiting.Value.Count == 0)
            {
                PopupDic.Remove(waiting.Key);
            }
            if (waiting.Key == 4)
            {
                WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Pay/PayPopupPayUIFullScreen", 0).GetComponent<FullScreenPop>().InitData((int)info[1]);
            }
            break;
        }
        return PopupDic.Count == 0;
    }

    private static bool SameInfo(object[] a, object[] b)
    {
        if (a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (!Equals(a[i], b[i]))
            {
                return false;
            }
        }
        return true;
    }
}
