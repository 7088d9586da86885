using net_pb;
using UnityEngine;

/// <summary>
/// The timer part of a queue row: time left and a progress bar while a queue runs, a full bar
/// and the collect mark while a finished plane waits. The queue's length is taken as the time
/// left when the row first sees it.
/// </summary>
public class QueueTimeCommon : MonoBehaviour
{
    public UILabel TimeLab;
    public UISlider TimeSlider;
    public GameObject CollectMark;

    public QueueTimeState State = QueueTimeState.Idle;

    private PBQueueTimeInfo info;
    private long span;

    public void SetIdle()
    {
        State = QueueTimeState.Idle;
        info = null;
        TimeLab.text = string.Empty;
        TimeSlider.value = 0f;
        CollectMark.SetActive(false);
    }

    public void SetQueue(PBQueueTimeInfo queue)
    {
        if (queue != info)
        {
            info = queue;
            span = Remaining();
        }
        State = QueueTimeState.Running;
        CollectMark.SetActive(false);
        Refresh();
    }

    /// <summary>
    /// Switches the row into a state (QueueTimeState as int).
    /// </summary>
    public void QetueListUpdateFly(int state)
    {
        if (state == (int)QueueTimeState.CollectFly)
        {
            State = QueueTimeState.CollectFly;
            TimeLab.text = string.Empty;
            TimeSlider.value = 1f;
            CollectMark.SetActive(true);
        }
        else if (state == (int)QueueTimeState.Idle)
        {
            SetIdle();
        }
    }

    void Update()
    {
        if (State == QueueTimeState.Running)
        {
            Refresh();
        }
    }

    /// <summary>
    /// Seconds until the queue ends (server time is in milliseconds).
    /// </summary>
    private long Remaining()
    {
        if (info == null)
        {
            return 0;
        }
        long left = info.finalTime - Game.GetServerTimeMs() / 1000;
        return left < 0 ? 0 : left;
    }

    private void Refresh()
    {
        long left = Remaining();
        if (left > span)
        {
            span = left;
        }
        TimeLab.text = ((int)left).ToDayHourMinuteSecondString();
        TimeSlider.value = span > 0 ? 1f - (float)left / span : 1f;
    }
}
