/*
 * Ship-type picker window for one grid of a dock formation. InitDockChooseShip stores the grid,
 * command limit, current ship and count, shows an alert tip when all three DockMgr checks pass,
 * then builds one DockChooseShipList row per unlocked ship type and passes itself so rows can call
 * back. Only the row for the grid's current ship starts with the current count; others start at 0.
 * ResetOtherNum, called from a row's slider handler, zeroes every other row so only one type keeps
 * a count.
 */
using System.Collections.Generic;
using UnityEngine;

public class DockChooseShip : MonoBehaviour
{
    public UILabel TipLabel;
    public UIScrollView SV;
    public UITable Table;
    public GameObject Effect;

    private DockFormationInfo Formationinfo;

    private GameObject Child;

    private int GridId;
    private int Commond;
    private int CurrentNum;
    private int ShipId;

    List<DockChooseShipList> ShipList = new List<DockChooseShipList>();
    // Use this for initialization
    void Awake()
    {
        TipLabel.gameObject.SetActive(false);
        //加载子物体
        Child = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockChooseShipList");
    }

    public void InitDockChooseShip(int gridID,DockFormationInfo info,int commond,int shipID,int currentNum)
    {
        GridId = gridID;
        Commond = commond;
        CurrentNum = currentNum;
        Formationinfo = info;
        ShipId = shipID;
        if (Game.DockMgr.GetGoAllOut() && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome(0))
        {
            TipLabel.gameObject.SetActive(true);
            // The tip text depends on whether this formation is the alert formation.
            if (Formationinfo.FormationID == Game.DockMgr.AlertFormationID)
            {
                TipLabel.text = ExlDataMgr.GetText(2153);
            }
            else
            {
                TipLabel.text = ExlDataMgr.GetText(2154);
            }
        }
        AddChild();
    }

    void AddChild()
    {
        // Ids run from 15 down to 1, so higher ids are placed first in the table; locked ids get
        // no row.
        for (int i = 15; i >= 1; i--)
        {
            if (Game.BarrackMgr.GetIfUnlock(i))
            {
                GameObject go = NGUITools.AddChild(Table.gameObject, Child);
                ExlRow row = ExlDataMgr.Ship.GetRowById(i);
                DockChooseShipList SL = go.GetComponent<DockChooseShipList>();
                ShipList.Add(SL);
                 // When the Ship table has no row for the id, the object is still added and listed
                 // but not initialized.
                 if(row!=null)
                {
                    if ((int)row.GetRowField(ExlField_Ship.ShipId) == ShipId)
                    {
                        SL.InitDockChooseShipList(row, Formationinfo, GridId, Commond, CurrentNum, this, Formationinfo);
                    }
                    else
                    {
                        SL.InitDockChooseShipList(row, Formationinfo, GridId, Commond, 0, this, Formationinfo);
                    }
                  
               }
            }
        }

        // Both table and scroll view are repositioned after all rows exist so the new rows are
        // laid out.
        Table.RepositionLate();
        SV.RepositionLate();
    }

    public void ClickClose()
    {
        // Closes the window and also hides the effect object if one is set.
        WorldUIMain.Instance.CloseWindows(null);
        if (Effect != null)
        {
            Effect.SetActive(false);
        }
    }

    public void ResetOtherNum(int id)
    {
        foreach (var item in ShipList)
        {
            if (item.ShipID != id)
            {
                // Rows already at 0 are skipped. Setting the slider fires no SliderChanged on that
                // row while this row's runs, so its count and labels are set here.
                if (item.NumSlider.value != 0)
                {
                    item.NumSlider.value = 0;
                    item.ChooseNum = 0;
                    item.ChooseShipLabel.text = "0";
                    item.AllShipLabel.text = "+" + GameCoinUtil.ToQianFenHaoString(item.AllShip);
                }
            }
        }
    }
}
