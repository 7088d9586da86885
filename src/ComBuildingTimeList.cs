using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The timer over a city building: the queues running for it (upgrade, research, ship making,
/// repair), the first one's time left counted down with a bar. It hides when none is left.
/// </summary>
public class ComBuildingTimeList : MonoBehaviour
{
    public UILabel TimeLab;
    public UISlider TimeBar;

    public List<PBQueueTimeInfo> TotalInfoList = new List<PBQueueTimeInfo>();

    /// <summary>
    /// Adds the queue, or puts it in place of the one of the same type and index.
    /// </summary>
    public void InitTimeInfo(PBQueueTimeInfo info)
    {
        int at = TotalInfoList.FindIndex(q => q.type == info.type && q.index == info.index);
        if (at >= 0)
        {
            TotalInfoList[at] = info;
        }
        else
        {
            TotalInfoList.Add(info);
        }
        Show();
    }

    private void Update()
    {
        Show();
    }

    private void Show()
    {
        if (TotalInfoList.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        PBQueueTimeInfo info = TotalInfoList[0];
        long now = Game.GetServerTimeMs() / 1000;
        long left = info.finalTime - now;
        if (left < 0)
        {
            left = 0;
        }
        TimeLab.text = ((int)left).ToSmartTimeFormatString();
        long total = info.finalTime - info.beginTime;
        TimeBar.value = total <= 0 ? 1f : 1f - (float)left / total;
    }
}
