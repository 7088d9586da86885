/*
 * Fills one ship entry in a watch tower view, revealing more as the level rises. The count is
 * hidden first. Above level 10 the icon and the coloured name appear, and above level 15, or with
 * type 4, the count appears too. At level 12 the name shows without a count; at level 5 with type
 * 4 the count shows without icon or name.
 */
using UnityEngine;
using net_pb;

public class WatchTowerSubShip : MonoBehaviour
{
    public UITexture ShipHead;
    public UILabel ShipNum;
    public UILabel ShipName;
    public UISprite ShipNumBg;
    public UISprite ShipDisableSpr;

    private int warShipId;

    public void Init(S2CGridWarShip ship,int level,int type =0)
    {
        ShipNumBg.gameObject.SetActive(false);
        ShipNum.gameObject.SetActive(false);
        if (level>10)
        {
            var icon = ExlField_Ship.GetShipIcon(ship.warShipId);
            ShipHead.mainTexture = GameAssetCache.LoadTexture(icon);
            ShipName.text = ExlDataMgr.GetTranslation(ExlField_Ship.GetShipName(ship.warShipId));
            // The colour follows the ship id in steps of three from 1 to 15: 1, 4, 7, 10 and 13
            // are red, the next ids green, then gold. Ids outside 1 to 15 keep the label's current
            // colour.
            SetShipNameColor(ship.warShipId);
        }
        if (level>15||type==4)
        {
            ShipNumBg.gameObject.SetActive(true);
            ShipNum.gameObject.SetActive(true);
            ShipNum.text = ship.num.ToString();
        }
    }

    void SetShipNameColor(int TypeId)
    {
        switch (TypeId)
        {
            case 1:
            case 4:
            case 7:
            case 10:
            case 13:
                ShipName.color = new UnityEngine.Color(234f / 255, 79f / 255, 72f / 255);
                break;

            case 2:
            case 5:
            case 8:
            case 11:
            case 14:
                ShipName.color = new UnityEngine.Color(83f / 255, 201f / 255, 88f / 255);
                break;

            case 3:
            case 6:
            case 9:
            case 12:
            case 15:
                ShipName.color = new UnityEngine.Color(226f / 255, 194f / 255, 97f / 255);
                break;
            default:
                break;
        }
    }

    public void SetSprActivity(bool flag)
    {
        // true shows the disable overlay sprite, false hides it.
        ShipDisableSpr.gameObject.SetActive(flag);
    }
}
