/*
 * Drives a panel for picking which aircraft fills one grid slot of a carrier. Init fills a
 * centered scroll list with the slot's current plane, if any, followed by the planes from
 * Game.AirPlaneMgr.BasePlaneSort, and SetPlaneProductId shows a chosen plane's stats, buffs and
 * attack area. The confirm and remove buttons send C2SArrangePlane and open a loading overlay. The
 * server's carrier update then arrives through UpdateCV, which closes the overlay and the window
 * according to isSetDown. Awake must run before Init so the row prefab is loaded, and Update
 * animates the attack slider after each stats refresh.
 */
using System;
using System.Collections.Generic;
using Ghost.Utils;
using UnityEngine;
using net_pb;

public class CVPlaneDeployUI : MonoBehaviour
{
    private GameObject CVPlaneDeployListPre = null;
    public GameObject PlaneParentTable = null;
    private int curCVProduceId = 0;
    private int curPlaneProduceId = 0;
    private int curPlaneId = 0;
    private int curGridId = 0;
    /// <summary>
    /// Sentinel produce id: when SetPlaneProductId is called from the list with this value, the
    /// remove button is shown instead of the confirm button.
    /// </summary>
    private readonly int curGridFlag = -99;
    private int oldPlaneId = 0;
    public GameObject Deploy_TruePanel = null;
    /// <summary>
    /// Rows created by Init, in creation order; InitCenterOn centers on element 0, so it must hold
    /// the slot's own plane first when there is one.
    /// </summary>
    private List<GameObject> totalPlaneList = new List<GameObject>();
    private int curZhiHuili = 0;
    public UICenterOnChild uiCenterOnChild = null;
    public UILabel PlaneNameLabel = null;
    public GameObject PlaneDetailBtn = null;
    public UILabel PlaneNumLabel = null;
    public UILabel PlaneAtkLabel = null;
    public UILabel PlaneAtkLabel2 = null;
    public UISlider PlaneAtkSlider = null;
    public UISprite PlaneAtkSliderSpr = null;
    public UILabel PlaneTypeLabel = null;
    public UILabel PlaneAtkAreaLabel = null;
    public GameObject AtkAreaParent = null;
    public GameObject AtkBufferParent = null;
    public GameObject AddBufferParent = null;
    public UIButton OkBtn = null;
    public UIButton DisBtn = null;
    public UILabel OKLabel = null;
    public UILabel DisPlaneLabel = null;
    private string detailStr = "";
    private Texture countryTexture = null;

    GameObject attackAreaGridPre = null;
    GameObject BufferItemPrefab = null;
    /// <summary>
    /// Pool of buff icons reused by SetBuff through GetFreeBufferItem; items are hidden rather than
    /// destroyed between planes.
    /// </summary>
    List<GameObject> BuffetItemList = new List<GameObject>();

    public GameObject Deploy_FalsePanel = null;
    public UILabel NullTile = null;
    public UILabel NullProposeLabel = null;

    bool isChange = false;
    /// <summary>
    /// Target slider value, attack divided by MaxNum, e.g. 120 / 200 = 0.6; Update moves the slider
    /// toward it while isChange is true.
    /// </summary>
    float atkValue = 0;
    float atkAddValue = 0;
    int buffId_DeBuff = 0;
    int buffId_Buff = 0;
    int curBtnIndex = 0;
    /// <summary>
    /// Pending request state: 1 after confirm, -1 after remove, 0 when nothing was sent. UpdateCV
    /// closes the window only for a nonzero value, and shows message 210 first for a removal.
    /// </summary>
    int isSetDown = 0;

    /// <summary>
    /// Row of the plane whose details are shown; SetBuff reads its buff columns, so
    /// SetPlaneProductId sets it before calling SetBuff.
    /// </summary>
    ExlRow AirInfo_Row = null;
    bool isNullPlane = false;

    int AtkBufferNum = 0;
    int AddBufferNum = 0;
    /// <summary>
    /// Handlers are added while enabled and removed in OnDisable, so the off/on toggle in Init
    /// re-registers them instead of adding them twice.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.S2CCVInfoUpdateEvent += UpdateCV;
        uiCenterOnChild.onFinished += InitPlane;
    }

    void OnDisable()
    {
        Game.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
        uiCenterOnChild.onFinished -= InitPlane;
    }
    /// <summary>
    /// Runs when the centering scroll finishes and hands control to the centered row's GetInfo, so
    /// the detail panel can follow the row that ended up in the middle.
    /// </summary>
    void InitPlane()
    {
        uiCenterOnChild.centeredObject.GetComponent<CVPlaneDeployList>().GetInfo();
    }
    private void UpdateCV(net_pb.S2CAirCraftCarrier info)
    {
        // Closes the overlay opened by OnClickOkBtn or OnClickDisBtn2 before deciding whether to
        // close the window.
        LittleLoading.Close();
        if (isSetDown < 0)
        {
            MessageTotalMgr.Instance.PushMessage(210);
            CloseUiWindow();
        }
        else if(isSetDown > 0)
        {
            CloseUiWindow();
        }
    }


    // UI 初始化
    void Awake()
    {
        if (UIGuideMgr.gettype())
        {
            OkBtn.gameObject.SetActive(true);
        }

        // Row prefab for the plane list; if it fails to load, Init adds no rows and InitCenterOn
        // does nothing.
        CVPlaneDeployListPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVPlaneDeployList", false);

        attackAreaGridPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AttackAreaGrid", false);
        BufferItemPrefab  = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirBufferItem", false); 
    }

    // 带入参数
    public void Init(int gridId, int CVProduceId, PBPlaneInfo planeInfo, int zhihuili = 0)
    {
        // Resets the row list that InitCenterOn reads; the row objects themselves are not
        // destroyed here.
        totalPlaneList.Clear();

        curGridId = gridId;
        curCVProduceId = CVProduceId;
        curZhiHuili = zhihuili;

        // With a null planeInfo, curPlaneId keeps its previous value. On a fresh component that
        // value is 0, which marks the slot as empty below.
        if (planeInfo != null)
        {
            curPlaneId = planeInfo.plane_id;
        }
        if (!UIGuideMgr.gettype())
        {
            OkBtn.gameObject.SetActive(false);
        }

        DisBtn.gameObject.SetActive(false);
        if (CVPlaneDeployListPre != null)
        {
            isNullPlane = false;
            if (curPlaneId == 0)
            {
                isNullPlane = true;
            }
            else
            {
                // Shows the slot plane's details right away with isList false, so the button
                // visibility set above is kept. The carrier's produce id is passed as the plane
                // produce id, so curPlaneProduceId equals curCVProduceId afterwards.
                SetPlaneProductId(curCVProduceId, ExlDataMgr.AirPlane.GetRowById(curPlaneId), planeInfo, false);

                // Wraps the slot plane in a PBItem so its row is set up from the same type as the
                // list entries.
                PBItem tempPlane = new PBItem();
                tempPlane.plane = planeInfo;

                GameObject temp = NGUITools.AddChild(PlaneParentTable, CVPlaneDeployListPre);
                temp.name = "plane0";
                temp.GetComponent<CVPlaneDeployList>().SetCurGridPlane(tempPlane, this);
                totalPlaneList.Add(temp);
            }
            List<PBItem> newPlane = Game.AirPlaneMgr.BasePlaneSort();
            for (int i = 0; i < newPlane.Count; i++)
            {
                // Skips the list entry matching the slot plane's produce id, so that plane appears
                // only once, as "plane0".
                if (planeInfo != null && newPlane[i].item_id == planeInfo.produce_id)
                {
                    continue;
                }
                GameObject lineItem = NGUITools.AddChild(PlaneParentTable, CVPlaneDeployListPre);
                // Names start at plane1, after plane0; skipped entries leave gaps, e.g. skipping i
                // = 2 gives plane1, plane2, plane4.
                lineItem.name = "plane" + (i + 1);
                lineItem.GetComponent<CVPlaneDeployList>().InitPlane(newPlane[i], this);
                totalPlaneList.Add(lineItem);
            }
        }

        // Deactivating and reactivating runs OnDisable then OnEnable; Reposition then lays out the
        // rows just added to the grid.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
        PlaneParentTable.GetComponent<UIGrid>().Reposition();

        if (!isNullPlane)
        {
            OKLabel.text = ExlDataMgr.GetText(4916);
        }
        else
        {
            OKLabel.text = ExlDataMgr.GetText(4917);
        }

        // Centering is delayed 0.1 s after the rows are added. The resulting scroll ends in
        // onFinished, which calls InitPlane.
        Invoke("InitCenterOn", 0.1f);
    }

    void InitCenterOn()
    {
        if (totalPlaneList != null && totalPlaneList.Count > 0)
        {
            uiCenterOnChild.CenterOn(totalPlaneList[0].transform);
        }
    }

    /// <summary>
    /// Greys out both buttons, but during the guide the OK button stays enabled.
    /// </summary>
    public void SetBtnsFalse()
    {
        if (!UIGuideMgr.gettype())
        {
            OkBtn.isEnabled = false;
        }
        
        DisBtn.isEnabled = false;
        OKLabel.color = Color.gray;
        DisPlaneLabel.color = Color.gray;
    }

    /// <summary>
    /// Steps the slider 0.02 per frame toward atkValue, then snaps and stops; e.g. 0.5 to 0.6 takes
    /// five frames. If the values are already equal, the else branch subtracts and snaps back on
    /// the same frame.
    /// </summary>
    void Update()
    {
        if (!isChange) return;

        if (PlaneAtkSlider.value < atkValue)
        {
            PlaneAtkSlider.value += 0.02f;
            if (PlaneAtkSlider.value >= atkValue)
            {
                PlaneAtkSlider.value = atkValue;
                isChange = false;
            }
        }
        else
        {
            
            PlaneAtkSlider.value -= 0.02f;
            if (PlaneAtkSlider.value <= atkValue)
            {
                PlaneAtkSlider.value = atkValue;
                isChange = false;
            }
        }
    }

    /// <summary>
    /// Reselecting the plane already shown returns at once, so panels, buffs and buttons are not
    /// rebuilt. With isList true, guide mode aside, only one button shows: remove for the -99 flag,
    /// confirm for any other id.
    /// </summary>
    public void SetPlaneProductId(int planeProduceID, ExlRow line, PBPlaneInfo planeInfo, bool isNull, bool isList = false)
    {
        if (planeProduceID == curPlaneProduceId)
        {
            return;
        }
        AirInfo_Row = line;
        curPlaneProduceId = planeProduceID;

        Deploy_TruePanel.gameObject.SetActive(true);
        Deploy_FalsePanel.gameObject.SetActive(false);

        // With a null row the stat labels keep their previous values, while SetBuff still runs on
        // AirInfo_Row.
        if (line != null)
        {
            InitPlaneInfo(line, planeInfo.level);
        }
        SetBuff();
        if (isList)
        {
            if (!UIGuideMgr.gettype())
            {
                OkBtn.gameObject.SetActive(false);
            }

            DisBtn.gameObject.SetActive(false);
            if (planeProduceID == curGridFlag)
            {
                DisBtn.gameObject.SetActive(true);
            }
            else
            {
                OkBtn.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Count and attack come from level-based helpers keyed by PlaneID. The attack-type row is read
    /// twice: once for the target list that sets the type label and once for the area text and
    /// grid.
    /// </summary>
    void InitPlaneInfo(ExlRow line, int level)
    {
        if (line != null)
        {
            PlaneNameLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AirPlane.PlaneName).ToString());
            int qua = (int)line.GetRowField(ExlField_AirPlane.PlaneQuality);
            PlaneNameLabel.color = Game.DockMgr.GetQualityColor(qua);
            int num = ExlField_AirPlane.GetAirPlaneNum((int)line.GetRowField(ExlField_AirPlane.PlaneID), level);
            PlaneNumLabel.text = num.ToString();

            int qual = int.Parse(line.GetRowField(ExlField_AirPlane.PlaneQuality).ToString());
            SetSldierSpr(qual);

            int maxNum = (int)line.GetRowField(ExlField_AirPlane.MaxNum);

            string attackStr = "";
            string enemyEffStr = "";

            ExlRow FlyUpdateLine = ExlDataMgr.AttackType.GetRowById((int)line.GetRowField(ExlField_AirPlane.AttackWay));
            if (FlyUpdateLine != null)
            {
                enemyEffStr = FlyUpdateLine.GetRowField(ExlField_AttackType.Enemy_Eff).ToString();
            }

            // A single "-1" entry leaves the type label empty. Otherwise the label is the count of
            // entries other than 11, e.g. "3,11,5" gives "2", and a count of zero also leaves it
            // empty.
            string[] effArray = enemyEffStr.Split(',');
            if (effArray.Length < 2 && int.Parse(effArray[0]) == -1)
            {
            }
            else
            {
                int strCount = 0;
                for (int i = 0; i < effArray.Length; i++)
                {
                    if (int.Parse(effArray[i]) == 11)
                    {
                        continue;
                    }
                    else
                    {
                        strCount++;
                    }
                }

                if (strCount > 0)
                {
                    attackStr = strCount.ToString();
                }
            }

            int atkNum = ExlField_AirPlane.GetAirPlaneAttack((int)line.GetRowField(ExlField_AirPlane.PlaneID), level);
            PlaneAtkLabel.text = atkNum.ToString();
            PlaneTypeLabel.text = attackStr;
            atkValue = (float)atkNum / (float)maxNum;
            isChange = true;
            // Kept for the tip that OnClickPlaneNameDown opens while the name is pressed.
            detailStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AirPlane.EquipTip).ToString());
            int planeAtkPosId = (int)line.GetRowField(ExlField_AirPlane.AttackWay);
            ExlRow atkPosLine = ExlDataMgr.AttackType.GetRowById(planeAtkPosId);

            string atkAreaStr = string.Empty;
            if (atkPosLine != null)
            {
                atkAreaStr = ExlDataMgr.GetTranslation(atkPosLine.GetRowField(ExlField_AttackType.Info).ToString());
            }

            PlaneAtkAreaLabel.text = atkAreaStr;
            AttackAreaShow(planeAtkPosId);
        }
    }

    /// <summary>
    /// Buff_DataID, Buff_Activate and Buff_Quality are parallel comma lists read by the same index
    /// i. Activate 1 passes true with quality 0 and frame 1 or 2 by GetBufferObjById. Any other
    /// value passes false with that buff's quality and frame 3.
    /// </summary>
    void SetBuff()
    {
        foreach(GameObject go in BuffetItemList)
        {
            go.SetActive(false);
        }
        AtkBufferNum = 0;
        AddBufferNum = 0;

        string bufferStr = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_DataID).ToString();
        string[] bufferArray = bufferStr.Split(',');

        string bufferTypeStr = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_Activate).ToString();
        string[] bufferTypeArray = bufferTypeStr.Split(',');

        // buff 品质
        string bufferQStr = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_Quality).ToString();
        string[] bufferQArray = bufferQStr.Split(',');


        for(int i = 0; i < bufferTypeArray.Length; i++)
        {
            if(int.Parse(bufferTypeArray[i]) == 1)
            {
                if (ExlField_BuffData.GetBufferObjById(int.Parse(bufferArray[i])) == 1)
                {
                    GameObject go = GetFreeBufferItem(1);
                    // GetFreeBufferItem increments AtkBufferNum before this line, so icons land at
                    // x = 0, 70, 140 and so on.
                    go.transform.localPosition = new Vector3(70f * (AtkBufferNum - 1), 0, 0);
                    AirBufferItem cs = go.GetComponent<AirBufferItem>();
                    cs.InitAirBufferItem(int.Parse(bufferArray[i]), true, 0);
                    cs.showKuang(1);
                    cs.isInAC = true;
                }
                else
                {
                    GameObject go = GetFreeBufferItem(2);
                    go.transform.localPosition = new Vector3(70f * (AtkBufferNum - 1), 0, 0);
                    AirBufferItem cs = go.GetComponent<AirBufferItem>();
                    cs.isInAC = true;
                    cs.InitAirBufferItem(int.Parse(bufferArray[i]), true, 0);
                    cs.showKuang(2);
                }
            }
            else
            {
                if (ExlField_BuffData.GetBufferObjById(int.Parse(bufferArray[i])) == 1)
                {
                    GameObject go = GetFreeBufferItem(1);
                    go.transform.localPosition = new Vector3(70f * (AtkBufferNum - 1), 0, 0);
                    AirBufferItem cs = go.GetComponent<AirBufferItem>();
                    cs.isInAC = true;
                    cs.InitAirBufferItem(int.Parse(bufferArray[i]), false, int.Parse(bufferQArray[i]));
                    cs.showKuang(3);
                }
                else
                {
                    GameObject go = GetFreeBufferItem(2);
                    go.transform.localPosition = new Vector3(70f * (AtkBufferNum - 1), 0, 0);
                    AirBufferItem cs = go.GetComponent<AirBufferItem>();
                    cs.isInAC = true;
                    cs.InitAirBufferItem(int.Parse(bufferArray[i]), false, int.Parse(bufferQArray[i]));
                    cs.showKuang(3);
                }
            }
        }

    }

    /// <summary>
    /// Reuses the first inactive pooled item, or else instantiates a new one and adds it to the
    /// pool. Every path parents the item under AtkBufferParent and increments AtkBufferNum.
    /// </summary>
    GameObject GetFreeBufferItem(int type)
    {
        GameObject go = null;

        foreach(GameObject item in BuffetItemList)
        {
            if(item.activeSelf == false)
            {
                item.SetActive(true);
                if(type == 1)
                {
                    item.transform.parent = AtkBufferParent.transform;
                    AtkBufferNum++;
                }
                else
                {
                    item.transform.parent = AtkBufferParent.transform;
                    AtkBufferNum++;
                }
                return item;
            }
        }
        if(type == 1)
        {
            go = NGUITools.AddChild(AtkBufferParent, BufferItemPrefab);
            AtkBufferNum++;
        }
        else
        {
            go = NGUITools.AddChild(AtkBufferParent, BufferItemPrefab);
            AtkBufferNum++;
        }

        BuffetItemList.Add(go);

        return go;
    }

    /// <summary>
    /// Rebuilds the attack-area diagram from the attack-type row. Enemy_Show and Friend_Show use
    /// "col,row;col,row" pairs, and each pair becomes a marker at (78 * (col - 1), -34 * row), e.g.
    /// "2,1" gives (78, -34). A section is skipped when its Eff field is "-1".
    /// </summary>
    void AttackAreaShow(int typeId)
    {
        NGUITools.ClearChildren(AtkAreaParent.transform, false); // 删除旧区域

        ExlRow line2 = ExlDataMgr.AttackType.GetRowById(typeId);
        if (line2 != null)
        {
            if (line2.GetRowField(ExlField_AttackType.Enemy_Eff).ToString() != "-1")
            {
                string areaStr_1 = line2.GetRowField(ExlField_AttackType.Enemy_Show).ToString();
                string[] areaArray_1 = areaStr_1.Split(';');

                for (int i = 0; i < areaArray_1.Length; i++)
                {
                    string[] areaArray_11 = areaArray_1[i].Split(',');

                    int col = int.Parse(areaArray_11[0]);
                    float x = 0;
                    if (col == 0)
                    {
                        x = -7;
                    }
                    else if (col == 1)
                    {
                        x = -4.5f;
                    }
                    else if (col == 2)
                    {
                        x = 0.5f;
                    }

                    int row = int.Parse(areaArray_11[1]);
                    GameObject area = NGUITools.AddChild(AtkAreaParent, attackAreaGridPre);
                    area.GetComponent<UISprite>().spriteName = "TY-feijigongjishiyitu_hongdian_02";
                    area.name = "EnemyGrid" + i;
                    area.transform.localPosition = new Vector3((78.0f) * (col - 1), -34f * row, 0);
                }
            }

            // Friendly cells use the same layout as enemy cells, with a different sprite and a
            // "FriendGrid" name prefix.
            if (line2.GetRowField(ExlField_AttackType.Friend_Eff).ToString() != "-1")
            {
                string areaStr_2 = line2.GetRowField(ExlField_AttackType.Friend_Show).ToString();
                string[] areaArray_2 = areaStr_2.Split(';');
                for (int i = 0; i < areaArray_2.Length; i++)
                {
                    string[] areaArray_21 = areaArray_2[i].Split(',');

                    int col = int.Parse(areaArray_21 [0]);
                    float x = 0;
                    if (col == 0)
                    {
                        x = -7;
                    }
                    else if (col == 1)
                    {
                        x = -4.5f;
                    }
                    else if (col == 2)
                    {
                        x = 0.5f;
                    }

                    int row = int.Parse(areaArray_21[1]);
                    GameObject area = NGUITools.AddChild(AtkAreaParent, attackAreaGridPre);
                    area.GetComponent<UISprite>().spriteName = "TY-feijigongjishiyitu_landian_02";
                    area.name = "FriendGrid" + i;
                    area.transform.localPosition = new Vector3((78.0f) * (col - 1), -34f * row, 0);
                }
            }
        }
    }

    void SetSldierSpr(int qua)
    {
    }

    // 确定部署按钮
    public void OnClickOkBtn()
    {
        // Marks a confirm so UpdateCV closes the window without a message, then sends the selected
        // produce id for this carrier and grid.
        isSetDown = 1;
        LittleLoading.Open(10f);
        GameSendMsg.C2SArrangePlane(curCVProduceId, curGridId, curPlaneProduceId);
    }
    //取消部署
    public void OnClickDisBtn()
    {
        // Removal only proceeds through OnClickDisBtn2, after the player accepts the confirmation
        // dialog.
        MessageCase mc = new MessageCase();
        mc.Show(ExlDataMgr.GetText(5017), WorldUIMain.Instance.CenterCityUI, OnClickDisBtn2);
    }
    private void OnClickDisBtn2(object obj)
    {
        // Marks a removal so UpdateCV pushes message 210 before closing; the request sends produce
        // id 0 for the slot.
        isSetDown = -1;
        LittleLoading.Open(10f);
        GameSendMsg.C2SArrangePlane(curCVProduceId, curGridId, 0);
    }

    public void CloseUiWindow()
    {
        WorldUIMain.Instance.CloseWindows(null);
    }

    /// <summary>
    /// Pressing the name opens a tip with the stored detail text, and OnClickPlaneNameUp closes it
    /// on release.
    /// </summary>
    public void OnClickPlaneNameDown()
    {
        ShowPlaneDes(PlaneNameLabel.text, detailStr);
    }

    public void OnClickPlaneNameUp()
    {
        HidePlaneDes(1);
    }

    //  Tip
    void ShowPlaneDes(string name, string des)
    {
        DesTipMgr.OnenTip(name, des, PlaneNameLabel.gameObject, new Vector3(0,-70,0));
    }

    void HidePlaneDes(int btnIndex)
    {
        DesTipMgr.CloseTip();
    }
}
