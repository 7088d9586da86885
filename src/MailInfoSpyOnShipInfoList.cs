using net_pb;
using UnityEngine;

/// <summary>
/// One ship type in a report's losses: the ship (arg1, its Ship id), how many went out (arg2)
/// and how many were lost (arg3).
/// </summary>
public class MailInfoSpyOnShipInfoList : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLab;
    public UILabel TotalLab;
    public UILabel LostLab;

    public PBArg3 Ships;

    public void MailWarInit(PBArg3 ships)
    {
        Ships = ships;
        Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Ship.GetShipIcon(ships.arg1), false, true, true);
        NameLab.text = ExlField_Ship.GetShipName(ships.arg1);
        TotalLab.text = GameCoinUtil.ToQianFenHaoString(ships.arg2);
        LostLab.text = "-" + GameCoinUtil.ToQianFenHaoString(ships.arg3);
    }
}
