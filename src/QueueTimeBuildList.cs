using net_pb;
using UnityEngine;

/// <summary>
/// The bar at the bottom of a building's window while its queue runs: the queue's name, the
/// time left counted down and a bar filling up, as Game.QueTimeMgr holds the queue now (a speed-up
/// moves its end). Once the queue is over or has left the manager the bar hides.
/// </summary>
public class QueueTimeBuildList : MonoBehaviour
{
    /// <summary>
    /// Text id of the name of queue type 0; type t's name is the text after it by t.
    /// </summary>
    public const int QueueNameTextId = 2000310;

    public UILabel NameLab;
    public UILabel TimeLab;
    public UISlider TimeBar;

    public PBQueueTimeInfo Info;

    /// <summary>
    /// Shows the queue.
    /// </summary>
    public void QueueTimeInfo(PBQueueTimeInfo info)
    {
        Info = info;
        NameLab.text = ExlDataMgr.GetText(QueueNameTextId + info.type);
        gameObject.SetActive(true);
        Show();
    }

    /// <summary>
    /// Shows the player's queue of the type that runs now; hides when none runs.
    /// </summary>
    public void InitQueueTimeBottomUI(QueueTimeType type)
    {
        foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == (int)type)
            {
                QueueTimeInfo(info);
                return;
            }
        }
        Close();
    }

    public void Close()
    {
        Info = null;
        gameObject.SetActive(false);
    }

    private void Update()
    {
        Show();
    }

    private void Show()
    {
        if (Info == null)
        {
            return;
        }
        PBQueueTimeInfo running = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)Info.type, Info.index);
        long left = running == null ? 0 : running.finalTime - Game.GetServerTimeMs() / 1000;
        if (left <= 0)
        {
            Close();
            return;
        }
        Info = running;
        TimeLab.text = ((int)left).ToSmartTimeFormatString();
        long total = Info.finalTime - Info.beginTime;
        TimeBar.value = total <= 0 ? 1f : 1f - (float)left / total;
    }
}
