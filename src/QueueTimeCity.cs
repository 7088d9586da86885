using net_pb;
using UnityEngine;

/// <summary>
/// One row of the city queue panel: one queue slot (TypeInfo, the queue type the slot takes),
/// idle or with its running queue. While a queue runs its speed-up button opens the speed-up
/// window for that queue.
/// </summary>
public class QueueTimeCity : MonoBehaviour
{
    public int TypeInfo;
    public UILabel NameLab;
    public QueueTimeCommon commQueue;
    public GameObject SpeedBtn;
    public CityFreeTime freeTime;

    private PBQueueTimeInfo info;

    /// <summary>
    /// Shows the slot idle, named by its queue type, with its idle prompt (CityFreeTime): a building
    /// slot (type 1) takes the number of its builder, whose prompt is 21 for the first, 22 for the
    /// second; another slot's prompt is its type.
    /// </summary>
    public void SetNormalStrct(int type, int buildingType)
    {
        info = null;
        NameLab.text = ExlDataMgr.GetText(QueueTimeBuildList.QueueNameTextId + type);
        commQueue.SetIdle();
        SpeedBtn.SetActive(false);
        freeTime.gameObject.SetActive(true);
        freeTime.FreeInit(type == 1 ? 20 + buildingType : type);
    }

    /// <summary>
    /// Shows the queue running in the slot; without a queue the row keeps what it shows. A building
    /// queue is named by the building it works on (its second argument) and the level it reaches
    /// (its third).
    /// </summary>
    public void SetInfoStrct(PBQueueTimeInfo info, int index)
    {
        if (info != null)
        {
            this.info = info;
            if (info.type == (int)QueueTimeType.QUEUE_BUILDING && info.args != null && info.args.values.Count > 2)
            {
                NameLab.text = BuildingName(int.Parse(info.args.values[1])) + " " + ExlDataMgr.GetText(2147) + info.args.values[2];
            }
            else
            {
                NameLab.text = ExlDataMgr.GetText(QueueTimeBuildList.QueueNameTextId + info.type);
            }
            commQueue.SetQueue(info);
            SpeedBtn.SetActive(true);
            freeTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The speed-up button: the speed-up window for the row's queue.
    /// </summary>
    public void ClickSpeedUp()
    {
        if (info == null)
        {
            return;
        }
        GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
        if (go == null)
        {
            return;
        }
        go.GetComponent<QueueTimeSpeedUp>().InitQueueSpeedUp(info.type, info.index, info.index);
    }

    private static string BuildingName(int buildingType)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(buildingType);
        return row == null ? string.Empty : ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Building.BuildingName).ToString());
    }
}
