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
    /// The waiting windows, oldest first: each a kind (4 a pay offer) and its arguments.
    /// </summary>
    public List<object[]> PopInfoList = new List<object[]>();

    /// <summary>
    /// Queues a window; the same window (same kind and arguments) is queued only once.
    /// </summary>
    public void SetPopInfo(object[] info)
    {
        foreach (object[] queued in PopInfoList)
        {
            if (SameInfo(queued, info))
            {
                return;
            }
        }
        PopInfoList.Add(info);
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
