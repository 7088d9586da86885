using UnityEngine;
using net_pb;

/// <summary>
/// One of the three sub-views of a march queue entry (running, returning, stationed). The entry
/// hands it the march and calls the matching March* method; the view then shows the state text,
/// the coordinates the march heads to, and counts the remaining time down on its bar.
/// </summary>
public class MarchQueueMore : MonoBehaviour
{
    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;
    public UILabel TargetLab;

    private PBMarchInfo MarchInfo = new PBMarchInfo();
    private S2CWarShipFormation shipFormation;
    private int MarchKey;
    private int _BtIndex;
    private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;
    private bool counting = false;

    public void InitQueueTimeMarchInfo(int key, PBMarchInfo info, int BtIndex = 0, S2CWarShipFormation shipFormation = null)
    {
        MarchKey = key;
        MarchInfo = info;
        _BtIndex = BtIndex;
        this.shipFormation = shipFormation;
    }

    /// <summary>
    /// Going home: the coordinates shown are where the march came from.
    /// </summary>
    public void MarchReturn()
    {
        QTimeType = QueueTimeType.QUEUE_RETURNING;
        ShowState(MarchInfo.origin);
        counting = true;
    }

    /// <summary>
    /// Out on the way (or fighting there): the coordinates shown are the target.
    /// </summary>
    public void MarchRunning()
    {
        QTimeType = QueueTimeType.QUEUE_MARING;
        ShowState(MarchInfo.target);
        counting = true;
    }

    /// <summary>
    /// Stationed at someone else's place: no countdown, the bar stays full.
    /// </summary>
    public void MarchSupport()
    {
        QTimeType = QueueTimeType.QUEUE_ALLIANCE;
        ShowState(MarchInfo.target);
        counting = false;
        if (timeLab != null) timeLab.text = string.Empty;
        if (queueSlider != null) queueSlider.value = 1f;
    }

    private void ShowState(PBPoint point)
    {
        if (labName != null) labName.text = ExlField_SlotsType.GetSlotsShowType((int)QTimeType);
        if (TargetLab != null)
        {
            if (point == null)
            {
                TargetLab.text = string.Empty;
            }
            else
            {
                WorldUnit unit = World.TransformLandToUnit(point.x, point.y);
                WorldUnit view = World.TransformUnitToViewUnit(unit.x, unit.y);
                TargetLab.text = "X:" + view.x + " Y:" + view.y;
            }
        }
        UpdateTime();
    }

    private void UpdateTime()
    {
        float left = MarchInfo.targetTime - MarchInfo.curTime;
        if (left < 0) left = 0;
        if (timeLab != null) timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)left);
        if (queueSlider != null) queueSlider.value = MarchInfo.targetTime > 0 ? MarchInfo.curTime / MarchInfo.targetTime : 1f;
    }

    void Update()
    {
        if (!counting) return;
        UpdateTime();
        if (MarchInfo.curTime >= MarchInfo.targetTime) counting = false;
    }
}
