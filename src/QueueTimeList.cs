using net_pb;
using UnityEngine;

/// <summary>
/// One running queue in the speed-up window: its name, the time left and a bar filling up. The
/// last minutes of a queue (the player's VIP free time) can be finished for free.
/// </summary>
public class QueueTimeList : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel TimeLab;
    public UISlider TimeBar;
    public UIWidget Bg;
    public UIWidget BarBg;
    public GameObject SpeedBtn;
    public GameObject HelpBtn;

    public QueueTimeType Type;
    public int Index;
    public PBQueueTimeInfo Info;

    /// <summary>
    /// Shows the player's queue of the type (with index the queue's index, or -1 for the first of
    /// the type). The speed-up and the ask-for-help buttons show as asked; bgWidth and barWidth
    /// size the row and its bar.
    /// </summary>
    public void QueueTimeInfo(QueueTimeType type, bool showSpeedBtn, bool showHelpBtn, int bgWidth, int barWidth, int index)
    {
        Type = type;
        Index = index;
        Info = Game.QueTimeMgr.GetQueueTimeInfo(type, index);
        SpeedBtn.SetActive(showSpeedBtn);
        HelpBtn.SetActive(showHelpBtn);
        Bg.width = bgWidth;
        BarBg.width = barWidth;
        NameLab.text = ExlDataMgr.GetText(QueueTimeBuildList.QueueNameTextId + (int)type);
        Show();
    }

    /// <summary>
    /// Seconds the queue still runs; 0 without a queue.
    /// </summary>
    public int GetQueueTimeLeft()
    {
        if (Info == null)
        {
            return 0;
        }
        long left = Info.finalTime - Game.GetServerTimeMs() / 1000;
        return left < 0 ? 0 : (int)left;
    }

    /// <summary>
    /// Seconds until the queue may be finished for free; 0 once it may.
    /// </summary>
    public int QueueTimeSpare()
    {
        int spare = GetQueueTimeLeft() - Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
        return spare < 0 ? 0 : spare;
    }

    /// <summary>
    /// 1 when the free finish button works now, 0 when not.
    /// </summary>
    public int QueueBtnState()
    {
        return Info != null && QueueTimeSpare() == 0 ? 1 : 0;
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
        int left = GetQueueTimeLeft();
        TimeLab.text = left.ToSmartTimeFormatString();
        long total = Info.finalTime - Info.beginTime;
        TimeBar.value = total <= 0 ? 1f : 1f - (float)left / total;
    }
}
