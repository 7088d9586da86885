/*
 * Builds a list of the forces at one defend point: a defender row, a prepared-forces row and one
 * row per supporting march, with a ship-count label against capacity. InitWorldAllianceArmy stores
 * the target, location and maximum army. The rows are built only when the EmbassyReinforcesSuccess
 * event fires while the object is enabled. All rows share one prefab: the two fixed rows are kept
 * in fields, and the march rows are pooled in rallylist and reused by GetFreeList. The reinforce
 * button starts disabled, is enabled on init, and is disabled again when there is no reinforce
 * capacity or the local role already has a march listed.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;
using proto_cmd;

public class WorldAllianceArmyUI : MonoBehaviour 
{
    public UILabel Name;
    public UILabel Location;
    public GameObject AllianceWarListParent;
    /// <summary>
    /// Row prefab used for every entry in the list.
    /// </summary>
    GameObject EmbassyListPerfab;
    /// <summary>
    /// Passed unchanged to WorldSupportArmyUI by ClickReinForce.
    /// </summary>
    long RoleId;
    long UserID;

    net_pb.S2CDefendWarshipFormation Defencer;
    private void Awake()
    {
        SetBtnFalse();
        EmbassyListPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/HallRallyItemList");
    }
    /// <summary>
    /// Must run before the reinforcement event, because the handler clears the list and returns
    /// while Defencer is null.
    /// </summary>
    public void InitWorldAllianceArmy(long roleid, long userid, string name, net_pb.S2CDefendWarshipFormation defencer)
    {  
        RoleId = roleid;
        UserID = userid;
        Name.text = name;
        currDefencer = defencer;
        AddDefenceForces(currDefencer);
    }
    public UILabel RallyCountLab;
    int JoinRallyCount;
    int AllArmy;
    void Start()
    {

    }

    public UIScrollView SV;
    net_pb.S2CDefendWarshipFormation currDefencer;
    public UIButton ReinForceBtn;
    public UILabel ReinForceBtnLabel;

    /// <summary>
    /// Handler is attached only while enabled, so events that fire while hidden are not shown.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.EmbassyReinforcesSuccess += PlayerReinforcesSuccess;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.EmbassyReinforcesSuccess -= PlayerReinforcesSuccess;
    }

    /// <summary>
    /// Rows are hidden rather than destroyed, so later refreshes reuse them.
    /// </summary>
    void ClearTransform()
    {
        if(DefenderObj!=null)
        {
            DefenderObj.SetActive(false);
        }
        if (DefenderPrePareObj != null)
        {
            DefenderPrePareObj.SetActive(false);
        }
        foreach(HallRallyItemList H in rallylist)
        {
            H.gameObject.SetActive(false);
        }

    }

    void AddDefenceForces(net_pb.S2CDefendWarshipFormation Defencer)
    {
        ReinForceBtn.isEnabled = true;
        ReinForceBtnLabel.color = Color.white;
        this.Defencer = Defencer;
        // With command 100, buff 119 of 20 and buff 54 of 500: (120 × 10500) / 10000 = 126 by
        // integer division, times 6 gives 756.
        AllArmy = (ExlField_CVData.GetCommandRealValue(Defencer.aircraftCarrier.infoId, Defencer.aircraftCarrier.level) + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 119)) * (10000 + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 54)) / 10000 *6;

        Point = Defencer.defendPoint;
        WorldUnit worldPoint = World.TransformLandToViewUnit(Point.x, Point.y);
        // Land coordinates are converted to view units for display and underlined; ClickPosition
        // jumps to the raw land point.
        string locationtext = "[u]X:" + worldPoint.x + " Y:" + worldPoint.y + "[/u]";
        Location.text = locationtext;
        // Zero capacity disables the button and shows a message at init time.
        if(Defencer.reinforceCapacity == 0)
        {
            SetBtnFalse();
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120034, false, new object[0]);
        }
    }
    List<PBMarchInfo> MarchInfo = new List<PBMarchInfo>();
    /// <summary>
    /// The march list is kept for ClickReinForce. index counts rows so their names follow display
    /// order.
    /// </summary>
    private void PlayerReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        this.MarchInfo = MarchInfo;
        int index = 0;
        ClearTransform();
        // Without a Defencer every row stays hidden.
        if(Defencer == null)
        {
            return;
        }
        if(DefenderObj == null)
        {
            DefenderObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
        }
        else
        {
            DefenderObj.SetActive(true);
        }
        ResetItemName(DefenderObj, index);
        index++;
        HallRallyItemList Hdefender = DefenderObj.GetComponent<HallRallyItemList>();
        Hdefender.InitDefender(Defencer);

        if (DefenderPrePareObj == null)
        {
            DefenderPrePareObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
        }
        else
        {
            DefenderPrePareObj.SetActive(true);
        }
        ResetItemName(DefenderPrePareObj, index);
        index++;
        HallRallyItemList HdefenderPrePare = DefenderPrePareObj.GetComponent<HallRallyItemList>();
        HdefenderPrePare.InitPrepare(Defencer);

        // Each march reuses a hidden pooled row, or a new row is added to the pool.
        foreach (PBMarchInfo P in MarchInfo)
        {
           HallRallyItemList freelist = GetFreeList();
            if (freelist == null)
            {
 
                GameObject Obj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
                ResetItemName(Obj, index);
                index++;
                freelist = Obj.GetComponent<HallRallyItemList>();
                rallylist.Add(freelist);
            }
            else
            {
                ResetItemName(freelist.gameObject, index);
                index++;
            }

            freelist.InitSupportedMarch(P);
            // The local player cannot reinforce a point where their own march is already listed.
            if (P.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                SetBtnFalse();
        }
        SetAllNumLabel();
        // Both table and scroll view are repositioned late so the changed rows are laid out before
        // the view is reset.
        AllianceWarListParent.GetComponent<UITable>().RepositionLate();
        SV.RepositionLate();

    }
    void SetBtnFalse()
    {
        ReinForceBtn.isEnabled = false;
        ReinForceBtnLabel.color = Color.gray;
    }
    List<HallRallyItemList> rallylist = new List<HallRallyItemList>();

    /// <summary>
    /// Activates the first hidden pooled row before returning it; null means every pooled row is in
    /// use.
    /// </summary>
    HallRallyItemList GetFreeList()
    {
        foreach(HallRallyItemList H in rallylist)
        {
            if(!H.gameObject.activeSelf)
            {
                H.gameObject.SetActive(true);
                return H;
            }
        }
        return null;
    }
    GameObject DefenderObj;
    GameObject DefenderPrePareObj;

    /// <summary>
    /// Ships from the defender row and from rows with ContainAC go into AllShip; the other active
    /// rows are summed into JoinRallyCount. With AllShip 300, none joined and AllArmy 756 the label
    /// reads "300[-]/756".
    /// </summary>
    void SetAllNumLabel()
    {
        int AllShip = 0;
        JoinRallyCount = 0;

        if(DefenderObj!=null && DefenderObj.activeSelf)
        {
            AllShip = DefenderObj.GetComponent<HallRallyItemList>().AllShipsNum;
        }
        foreach(HallRallyItemList H in rallylist)
        {
            if(!H.gameObject.activeSelf)
                continue;
            if(H.ContainAC)
            {
                AllShip += H.AllShipsNum;
            }
            else
            {
                JoinRallyCount += H.AllShipsNum;
            }
        }

        if(JoinRallyCount == 0)
        {

            RallyCountLab.text = AllShip.ToString() + "[-]/" + AllArmy.ToString();
        }
        else
        {
            RallyCountLab.text = AllShip.ToString() + Blue + "+" + JoinRallyCount.ToString() + "[-]/" + AllArmy.ToString() + Blue +"+" + Defencer.reinforceCapacity*6;
        }

        // An active prepare row overwrites the label, adding the green prepared amount and
        // prepareCapacity × 6 before the blue reinforcement part.
        if(DefenderPrePareObj!=null && DefenderPrePareObj.activeSelf)
        {
            if (JoinRallyCount == 0)
            {

                RallyCountLab.text = AllShip.ToString() + Green + "+" + DefenderPrePareObj.GetComponent<HallRallyItemList>().PrepareNum + "[-]" + "[-]/" + AllArmy.ToString() + Green + "+" + Defencer.prepareCapacity*6 + "[-]";
            }
            else
            {
                RallyCountLab.text = AllShip.ToString() + Green + "+" + DefenderPrePareObj.GetComponent<HallRallyItemList>().PrepareNum + "[-]" + Blue + "+" + JoinRallyCount.ToString() + "[-]/" + AllArmy.ToString() + Green + "+" + Defencer.prepareCapacity*6 + "[-]" + Blue + "+" + Defencer.reinforceCapacity*6;
            }
        }
    }
    string Blue = "[0F87DA]";
    string Green = "[45F72E]";


    /// <summary>
    /// Zero-pads to two digits so names compare in display order: index 3 gives
    /// "HallRallyItemList03", index 12 gives "HallRallyItemList12".
    /// </summary>
    void ResetItemName(GameObject obj, int index)
    {
        if(index < 10)
        obj.name = "HallRallyItemList0" + index;
         else
         obj.name = "HallRallyItemList" + index;
    }
    PBPoint Point = new PBPoint();
    /// <summary>
    /// Closes the open panels, switches to the world scene when needed, then moves the view to the
    /// stored land point.
    /// </summary>
    public void ClickPosition()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange();
        }
        World.Instance.GotoPositionByLand(Point.x, Point.y);
    }

    /// <summary>
    /// Requires the ArtiDock to be unlocked; otherwise it shows a single-button message and stops.
    /// It passes the stored defender, marches, name, ids and point to the support window.
    /// </summary>
    public void ClickReinForce()
    {

        if(!Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
        {

            MessageCase mes = new MessageCase();
            mes.ShowSingleBtn(ExlDataMgr.GetText(3937), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        GameObject obj = WorldUIMain.Instance.OpenUIWindow("Prefabs/WorldUI/WorldSupportArmyUI");
        if (obj == null)
        {
            return;
        }
       WorldSupportArmyUI W = obj.GetComponent<WorldSupportArmyUI>();
        W.InitSupportArmyUI(Defencer, MarchInfo, Name.text, RoleId, UserID, Point);
    }
    /// <summary>
    /// Clears IsClickShipHelpBtn before closing the window.
    /// </summary>
    public void CloseUIWindow()
    {
        Game.Instance.IsClickShipHelpBtn = false;
        WorldUIMain.Instance.CloseUIWindow();
    }

 
    
}
