/*
 * Fills a building removal panel with the time, gold cost and item details, then sends the server
 * a destroy request for the building's land. Init must run first, because it stores the building
 * info whose id both send methods use as land_id.
 */
using UnityEngine;
using net_pb;
using MHSZ;

public class BuildingDeconstructUI : MonoBehaviour
{
    public UILabel TimeLab;
    public UILabel GoldLab;
    public UILabel OwnVal;
    public UILabel ItemDes;
    public GameObject GetBtn;
    public GameObject UseBtn;

    public UILabel GeneralDesotryBtnlabel;

    S2CBuildingInfo info;
    public void Init(S2CBuildingInfo info)
    {
        this.info = info;

        ExlRow row = ExlDataMgr.Building.GetRowById(info.type);
        string upgrade = string.Empty;
        if (row != null)
        {
            upgrade = (string)row.GetRowField(ExlField_Building.Upgrade);
        }

        ExlData data = ExlDataMgr.GetDataByName(upgrade);

        // Reads the row for the current level, not the next one; if that row is missing, the time
        // stays at 0.
        ExlRow nextRow = data.GetRowById(info.level);

        int time = 0;
        if (nextRow != null)
        {
            time = (int)nextRow.GetRowField(ExlField_UpgradeCommon.OriginalTime);
        }

        //　冷却
        int cold = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(1);


        // The time is divided by 1 plus the boost over 10000: 600 with a boost of 2000 gives 600 /
        // 1.2 = 500.
        int coldTime = (int)(time*1f/(1f + cold/10000f));

        TimeLab.text = DateTimeExtend.ToSmartTimeFormatString(coldTime);
        //冷却清除器剩余数量
        int own = Game.ItemsMgr.ItemOwnCount(33);
        OwnVal.text = ExlDataMgr.GetText(1312) + own.ToString();
        // When none are owned, the get button replaces the use button.
        if (own == 0)
        {
            UseBtn.SetActive(false);
            GetBtn.SetActive(true);
        }
        else
        {
            UseBtn.SetActive(true);
            GetBtn.SetActive(false);
        }
        if (GeneralDesotryBtnlabel != null)
        {
            GeneralDesotryBtnlabel.text = ExlDataMgr.GetText(8);
        }
        //消耗金币
        int gold = (int)ExlDataMgr.Item.GetField(33, ExlField_Item.Cost);
        GoldLab.text = gold.ToString();
        ItemDes.text = ExlDataMgr.GetTranslation(ExlDataMgr.Item.GetField(33, ExlField_Item.ItemDescription).ToString()).ToString();

    }

    private void OnBuildingDeconstruct()
    {
        C2SDestroy pC2SDestroy = new C2SDestroy();
        pC2SDestroy.land_id = info.id;

        // This method sends opt_type 0 and OnBuildingDestroy sends 1; both then close every UI
        // panel.
        pC2SDestroy.opt_type = 0;

        GameSendMsg.SendC2SDestroy(pC2SDestroy);


        WorldUIMain.Instance.CloseAllUIPanel();
    }

    public void OnBuildingDestroy()
    {
        C2SDestroy pC2SDestroy = new C2SDestroy();
        pC2SDestroy.land_id = info.id;

        pC2SDestroy.opt_type = 1;

        GameSendMsg.SendC2SDestroy(pC2SDestroy);


        WorldUIMain.Instance.CloseAllUIPanel();

    }


}
