/*
 * Builds one material slot of the level-up panel. Init shows the owned and required counts and
 * stores how many level-ups the owned stock covers (Times) and the experience one level-up's worth
 * of this material gives (Exp), which AirUpgrade reads back. Pressing the icon shows a tip with
 * the material's sources, and releasing it closes the tip.
 */
using UnityEngine;

public class AirUpgradeMaterItem : MonoBehaviour
{
    public UITexture MaterIcon;

    public UILabel MaterNum;

    public UISprite QualityStr;

    [HideInInspector]
    public int Times;

    [HideInInspector]
    public int Exp;

    int MaterialId;

    Color Green = new Color(61f / 255f, 219f / 255f, 41f / 255f, 1);

    Color Red = new Color(194f / 255f, 14f / 255f, 16f / 255f, 1);

    public void InitAirUpgradeMaterItem(int materialId, int needNum)
    {
        MaterialId = materialId;

        MaterIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Material.GetRes(materialId), false, true, true);

        int ItemOwnNum = Game.AirPlaneMgr.GetAirMaterialNum(materialId);

        // Exp is the material's per-unit experience times the amount one level-up consumes.
        Exp = ExlField_Material.GetExp(materialId) * needNum;

        MaterNum.text = ItemOwnNum + "/" + needNum;

        // Integer division. Example: owning 7 with 3 needed gives Times 2 and a green label, and
        // owning 2 gives Times 0 and a red label.
        Times = ItemOwnNum / needNum;

        if (ItemOwnNum >= needNum)
        {
            MaterNum.color = Green;
        }
        else
        {
            MaterNum.color = Red;
        }

        ExlRow itemrow = ExlDataMgr.Item.GetRowById(MaterialId);

        if (itemrow != null)
        {
            QualityStr.spriteName = Game.AirPlaneMgr.ShowQualBackgroundSpr((int)itemrow.GetRowField(ExlField_Item.ItemQuality));
        }

    }

    public void ClickIconDown()
    {
        // The tip text lists the material's sources from GetPathWays for its Material row,
        // anchored to this slot.
        DesTipMgr.OnenTip(ExlField_Material.GetName(MaterialId), AirPlaneUI.GetPathWays(ExlDataMgr.Material.GetRowById(MaterialId)), gameObject, new Vector3(-48, -150, 0), true, true);

        Game.C2CGuide();
    }

    public void ClickIconUp()
    {
        DesTipMgr.CloseTip();
    }
}
