/*
 * Fills and slides one page of VIP level details. ShowDetaiel resets a pool of VIPItemLine rows
 * and fills them from the VIPLimit row for the level, with free time, three text lines, up to
 * twenty boosts and a discount line. It then re-lays out the grid and scroll view. Move points a
 * TweenPosition between three slots 640 units apart and keeps BackPanel open until the tween
 * reports it has finished.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class VipDetailUI : MonoBehaviour
{
    public TweenPosition Tp;
    public GameObject DetailParent;
    public UIScrollView Sv;

    GameObject detailObj;
    int Level;
    /// <summary>
    /// Pool of created rows. Rows are hidden rather than destroyed, then reused in list order.
    /// </summary>
    List<VIPItemLine> DetailList = new List<VIPItemLine>();

    Vector3 Left = new Vector3(-640, 0, 0);
    Vector3 Center = new Vector3(0,0,0);
    Vector3 Right = new Vector3(640, 0, 0);
    void Awake()
    {
        detailObj = GameAssetCache.LoadPrefab("Prefabs/VIP/VIPItemLine",false, true, true) as GameObject;
    }

    /// <summary>
    /// Returns the first hidden row after activating it, and creates and stores a new one only when
    /// every row is in use.
    /// </summary>
    VIPItemLine GetDetailObj()
    {
        foreach(VIPItemLine temp in DetailList)
        {
            if (temp.gameObject.activeSelf == false)
            {
                temp.gameObject.SetActive(true);
                return temp;
            }
        }

        VIPItemLine choice = NGUITools.AddChild(DetailParent, detailObj).GetComponent<VIPItemLine>();
        DetailList.Add(choice);
        return choice;
    }

    /// <summary>
    /// State 1 slides left to center, 2 center to right, 3 center to left and 4 right to center.
    /// Any other value replays the previous from and to.
    /// </summary>
    public void Move(int state)
    {
        switch (state)
        {
            case 1:
                Tp.from = Left;
                Tp.to = Center;
                break;
            case 2:
                Tp.from = Center;
                Tp.to = Right;
                break;
            case 3:
                Tp.from = Center;
                Tp.to = Left;
                break;
            case 4:
                Tp.from = Right;
                Tp.to = Center;
                break;
        }
        BackPanel.Open();
        // The finish callback is named MoveOver on this object, which closes BackPanel.
        Tp.callWhenFinished = "MoveOver";
        Tp.eventReceiver = gameObject;
        // Rewinding to the start lets the tween play again from the new from position, even if it
        // has already run.
        Tp.ResetToBeginning();
        Tp.PlayForward();
    }

    void MoveOver()
    {
        BackPanel.Close();
    }

    public void ShowDetaiel(int ThisLevel)
    {
        // Requesting the level already shown does nothing. Level starts at 0, so a request for
        // level 0 before any other level is also ignored.
        if (Level == ThisLevel)
        {
            return;
        }
        Level = ThisLevel;
        // Hides every row before refilling, so rows left over from a longer previous level do not
        // stay visible.
        SetDetailFalse();

        GetDetailObj().Init(1, ExlDataMgr.GetText(2617), DateTimeExtend.ToSmartTimeFormatString((int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.FreeTime)));
        //-------------------------------介绍信息

        GetDetailObj().Init(2, string.Empty, ExlDataMgr.GetTranslation((ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.Text_1).ToString())), true);
        GetDetailObj().Init(3, string.Empty, ExlDataMgr.GetTranslation((ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.Text_2).ToString())), true);
        GetDetailObj().Init(4, string.Empty, ExlDataMgr.GetTranslation((ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.Text_3).ToString())), true);

        // Reads the twenty BoostID and NUM columns. An id of -1 marks an empty slot, which gets no
        // row.
        for (int i = 0, j = 20; i < j; ++i)
        {
            int BoostID = (int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.BoostID[i]);
            int BoostNum = (int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.NUM[i]);
            if (BoostID != -1)
            {
                ExlRow rowBoosts = ExlDataMgr.RoleBoosts.GetRowById(BoostID);
                string BoostName = ExlDataMgr.GetTranslation(rowBoosts.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
                // Integer division by 100: a NUM of 1550 shows as "+15%".
                GetDetailObj().Init(i + 5, BoostName, "+" + BoostNum / 100 + "%");
            }
        }

        // This uses float division instead: 250 shows as "2.5%".
        GetDetailObj().Init(17, ExlDataMgr.GetText(4102), (int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.DiscountPumpingTimes) / 100F + "%");

        // Re-lays out the grid after rows are shown or hidden, then has the scroll view
        // reposition.
        DetailParent.GetComponent<UIGrid>().Reposition();
        Sv.RepositionLate();
    }

    void SetDetailFalse()
    {
        foreach(VIPItemLine temp in DetailList)
        {
            temp.gameObject.SetActive(false);
        }
    }
   
}
