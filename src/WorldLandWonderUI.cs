using net_pb;
using UnityEngine;

/// <summary>
/// The window of the wonder at the middle of the map: the alliance of the king who holds it.
/// </summary>
public class WorldLandWonderUI : MonoBehaviour
{
    public UILabel KingAllianceLab;

    public S2CWonderInfo Info;

    public void Init(S2CWonderInfo info)
    {
        Info = info;
        KingAllianceLab.text = info.kingAllianceName;
    }
}
