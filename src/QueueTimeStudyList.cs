using net_pb;
using UnityEngine;

/// <summary>
/// The time bar a quest row shows while the queue that carries the quest runs (daily, alliance
/// or VIP quest queue): the queue's name, the time left counted down and a bar filling up. It
/// hides itself once the queue is over or gone.
/// </summary>
public class QueueTimeStudyList : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel TimeLab;
    public UISlider TimeBar;

    private QueueTimeType queueType = QueueTimeType.QUEUE_NULL;

    /// <summary>
    /// Follows the player's running queue of this type.
    /// </summary>
    public void QueueTimeStudyInfo(QueueTimeType type)
    {
        queueType = type;
        if (NameLab != null) NameLab.text = ExlField_SlotsType.GetSlotsShowType((int)type);
        Show();
    }

    void Update()
    {
        if (queueType != QueueTimeType.QUEUE_NULL) Show();
    }

    private void Show()
    {
        PBQueueTimeInfo info = Game.QueTimeMgr.GetQueueTimeInfo(queueType, -1);
        long left = info == null ? 0 : info.finalTime - Game.GetServerTimeMs() / 1000;
        if (left <= 0)
        {
            queueType = QueueTimeType.QUEUE_NULL;
            gameObject.SetActive(false);
            return;
        }
        if (TimeLab != null) TimeLab.text = ((int)left).ToSmartTimeFormatString();
        long total = info.finalTime - info.beginTime;
        if (TimeBar != null) TimeBar.value = total <= 0 ? 1f : 1f - (float)left / total;
    }
}
