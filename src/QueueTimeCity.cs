using net_pb;
using UnityEngine;

/// <summary>
/// One row of the city queue panel: one queue slot (TypeInfo, the queue type the slot takes),
/// idle or with its running queue.
/// </summary>
public class QueueTimeCity : MonoBehaviour
{
    public int TypeInfo;
    public UILabel NameLab;
    public QueueTimeCommon commQueue;

    /// <summary>
    /// Shows the slot idle. A building slot (type 1) names the building it is for.
    /// </summary>
    public void SetNormalStrct(int type, int buildingType)
    {
        NameLab.text = type == 1 ? BuildingName(buildingType) : string.Empty;
        commQueue.SetIdle();
    }

    /// <summary>
    /// Shows the queue running in the slot; without a queue the row keeps what it shows.
    /// </summary>
    public void SetInfoStrct(PBQueueTimeInfo info, int index)
    {
        if (info != null)
        {
            commQueue.SetQueue(info);
        }
    }

    private static string BuildingName(int buildingType)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(buildingType);
        return row == null ? string.Empty : ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Building.BuildingName).ToString());
    }
}
