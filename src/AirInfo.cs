using net_pb;
using UnityEngine;

/// <summary>
/// The overview page of a plane's window: its picture, type, level, and whether it serves on a
/// carrier.
/// </summary>
public class AirInfo : MonoBehaviour
{
    public UITexture PlaneIcon;
    public UILabel TypeLab;
    public UILabel LevelLab;
    public GameObject OnACMark;

    public PBItem AirItem;
    public PBPlaneInfo Plane;
    public ExlRow AirRow;
    public bool IsOnAC;

    public void Init(PBItem airItem, PBPlaneInfo plane, ExlRow airRow, bool isOnAC)
    {
        AirItem = airItem;
        Plane = plane;
        AirRow = airRow;
        IsOnAC = isOnAC;
        PlaneIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane.plane_id), false, true, true);
        TypeLab.text = ExlDataMgr.GetTranslation(airRow.GetRowField(ExlField_AirPlane.PlaneTypeName).ToString());
        LevelLab.text = ExlDataMgr.GetText(2000173) + plane.level;
        OnACMark.SetActive(isOnAC);
    }
}
