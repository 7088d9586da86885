/*
 * Lets the player pick a pirate type and level for one formation's wanted slot using two snapping
 * scroll lists. The left list holds fixed type entries, and the right list is rebuilt by
 * InitPirateFindEditUI2 with one row per allowed level. Scrolling updates PirateType and PirateLV
 * through Update polling and the tables' onFinished callbacks. Close sends the choice encoded as
 * one pirate id and destroys the window, while Cancle and the Android back button just destroy it.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class PirateFindEditUI : MonoBehaviour
{
    public UISprite Nember;
    public UILabel Title;
    public UICenterOnChild LeftTable;
    public UICenterOnChild RightTable;
    public UIWrapContent Right;
    int PirateType = 1;
    int PirateLV = 5;
    List<PirateFindLv> LvList = new List<PirateFindLv>();
    public GameObject[] Lefts;
    GameObject FindPirateLvPrefab;
    GameObject RightCenterObj;

    int FormationID;
    Color Blue = new Color(0.36862746f, 0.5137255f, 0.5529412f);

    void Awake()
    {
        FindPirateLvPrefab = GameAssetCache.LoadPrefab("Prefabs/Pirate/PirateFindLv") as GameObject;
        for (int i = 0; i < Lefts.Length; i++)
        {
            // Each label takes the name of pirate id i * 21 + 10, which under the encoding used in
            // Close is level 10 of type i + 1.
            Lefts[i].GetComponentInChildren<UILabel>().text = ExlField_PirateData.GetPirateWorldName(i * 21 + 10);
        }
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PushUI(gameObject, Cancle);
        }
    }

    void Update()
    {
        InitLevelInUpdate();
    }

    void OnEnable()
    {
        LeftTable.onFinished += InitType;
        RightTable.onFinished += InitLevel;
    }
    void OnDisable()
    {
        LeftTable.onFinished -= InitType;
        RightTable.onFinished -= InitLevel;
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }

    void InitType()
    {
        // A changed type rebuilds the levels with 0, which centers on the lowest row; an unchanged
        // type keeps the current level.
        int oldType = PirateType;
        PirateType = 1;
        if (LeftTable.centeredObject != null)
        {
            for (int i = 0; i < Lefts.Length; i++)
            {
                if (Lefts[i].name == LeftTable.centeredObject.name)
                {
                    PirateType = i + 1;
                }
            }
        }
        InitPirateFindEditUI2(PirateType == oldType ? PirateLV : 0);

    }
    float LastY;
    float CurrentY;
    /// <summary>
    /// Polls every frame but only scans when the scroll parent has moved. Rows sit 50 apart, so the
    /// 25-unit window matches one row: a row at -100 with parent y 100 lands at 0 and becomes
    /// PirateLV.
    /// </summary>
    void InitLevelInUpdate()
    {
        LastY = CurrentY;
        CurrentY = RightTable.transform.parent.localPosition.y;

        if (LastY != CurrentY)
        {
            for (int i = 0; i < LvList.Count; i++)
            {
                float y = LvList[i].transform.localPosition.y + CurrentY;
                if (y > -25 && y < 25)
                {
                    PirateLV = LvList[i].Level;
                }
            }
        }
    }

    void InitLevel()
    {
        if (RightTable.centeredObject != null)
        {
            PirateLV = RightTable.centeredObject.GetComponent<PirateFindLv>().Level;
        }
        else
        {
            for (int i = 0; i < LvList.Count; i++)
            {
                float y = LvList[i].transform.localPosition.y - CurrentY;
                if (y > -25 && y < 25)
                {
                    PirateLV = LvList[i].Level;
                }
            }
        }
    }

    public void InitPirateFindEditUI(int formationid, int PirateType, int Piratelv)
    {
        Nember.spriteName = "TY-biandui_" + formationid;
        Title.text = ExlDataMgr.GetText(2000225 + formationid).ToString();
        FormationID = formationid;

        InitPirateFindEditUI2(0);
        // Both tables recenter on their nearest row when they start, so the passed selection (a
        // zero-based type, as PirateFindItem.num, and a level) is applied a frame later.
        if (Piratelv > 0)
        {
            StartCoroutine(SetSelection(PirateType + 1, Piratelv));
        }
    }

    System.Collections.IEnumerator SetSelection(int type, int lv)
    {
        yield return null;
        PirateType = type;
        PirateLV = lv;
        // Rebuilding for the new type before SetSenter makes RightCenterObj the row for lv, so it
        // can be centered.
        InitPirateFindEditUI2(lv);
        SetSenter();
    }

    void SetSenter()
    {
        LeftTable.CenterOn(Lefts[PirateType - 1].transform);
        if (RightCenterObj != null)
        {
            RightTable.CenterOn(RightCenterObj.transform);
        }
    }

    void InitPirateFindEditUI2(int Piratelv = 0)
    {
        GameObject Obj = null;
        int MinRndLv = ExlField_PirateRnd.GetMinLevel();
        int MaxRndLv = ExlField_PirateRnd.GetMaxLevel();

        // The config random-level range is clamped to the type's wanted range; for example 1..30
        // against 5..21 yields rows 5 through 21.
        int MinLv = ExlField_WantedPirate.GetPirateMiniLv(PirateType);
        int MaxLv = ExlField_WantedPirate.GetPirateMaxLv(PirateType);

        if (MinRndLv < MinLv)
        {
            MinRndLv = MinLv;
        }
        if (MaxRndLv > MaxLv)
        {
            MaxRndLv = MaxLv;
        }

        NGUITools.ClearChildren(RightTable.transform, false);

        // LvList is emptied along with the rows so it lists only the rows built below.
        LvList.Clear();

        int count = 0;
        for (int i = MinRndLv; i <= MaxRndLv; i++)
        {
            Obj = NGUITools.AddChild(RightTable.gameObject, FindPirateLvPrefab);
            Obj.name = "RightobjLV" + i;
            Obj.transform.localPosition = new Vector3(0, -count * 50);
            count++;
            // RightCenterObj defaults to the lowest row and is replaced by the row equal to
            // Piratelv when that level is in range; an argument of 0 therefore centers on the
            // lowest level.
            if (i == MinRndLv)
            {
                RightCenterObj = Obj;
            }
            PirateFindLv ff = Obj.GetComponent<PirateFindLv>();
            ff.InitPirateFindLv(i);
            LvList.Add(ff);
            if (i == Piratelv)
            {
                RightCenterObj = Obj;
            }
        }

        Right.SortBasedOnScrollMovement();
        Right.WrapContent();

        if (RightCenterObj != null)
        {
            RightTable.CenterOn(RightCenterObj.transform);
        }
    }

    public void Close()
    {
        // A three-second loading overlay covers the update request.
        LittleLoading.Open(3f);
        // The selection is encoded as (PirateType - 1) * 21 + PirateLV; type 3, level 7 gives 49,
        // which PirateFindItem decodes back the same way.
        GameSendMsg.C2SPirateWantedUpdate(FormationID, (PirateType - 1) * 21 + PirateLV);

        Destroy(gameObject);
    }
    public void Cancle()
    {
        Destroy(gameObject);
    }
}
