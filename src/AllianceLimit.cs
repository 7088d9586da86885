/*
 * Builds the grid of alliance management buttons the local player may use and receives those
 * buttons' clicks. On enable it subscribes to dismiss, leave and rank-change events and rebuilds
 * the grid. Rows from the AllianceLimit table are kept when they are marked shown and allowed for
 * the player's rank, then laid out in rows of MaxLineCount. Each button is an AllianceLimitList
 * whose UIButtonMessage targets this object, so the private Click methods here are reached by
 * name. The dismiss and leave handlers open AllianceLeaveOrDismissB and set its Type before
 * configuring it.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

// 联盟限制权限
public class AllianceLimit : MonoBehaviour
{
    // 权限的父物体 
     public GameObject ALimitParents;
    private GameObject AllianceLimitPrefab;
    private GameObject AllianceRowPrefab; 
    public int MaxLineCount = 4; // 权限一行显示最大个数
    /// <summary>
    /// Layout cursor for the next button in a row; it is reset for each row and advanced by
    /// SetPostion.
    /// </summary>
    private int x = -220, y = 27;
    /// <summary>
    /// Suffix for row object names. It is never reset, so names keep increasing across rebuilds.
    /// </summary>
    private int index = 10;
    private AllianceManageMember manageMember;
    private AllianceLeaveOrDismissB dismiss;
    void Awake()
    {
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(2000119), 0, false);
        AllianceLimitPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceLimitList", false, true,true) as GameObject;     
        AllianceRowPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageRowLine", false, true, true) as GameObject;
    }
    private void OnEnable()
    {
        // Each subscription here is removed in OnDisable, so re-enabling does not stack duplicate
        // handlers.
        Game.Instance.AllianceDisMiss += AllianceDisMiss;
        Game.Instance.AllianceLeave += AllianceLeaver;
        Game.Instance.AllianceChangeRank += ReFreshList;
        InitAllianceLimit();
    }

    private void OnDisable()
    {
        Game.Instance.AllianceChangeRank -= ReFreshList;
        Game.Instance.AllianceDisMiss -= AllianceDisMiss;
        Game.Instance.AllianceLeave -= AllianceLeaver;
    }
    
    void Start()
    {
    }
    /// <summary>
    /// On leaving, closes every window and UI panel; the dismiss handler below closes only panels.
    /// </summary>
    void AllianceLeaver()
    {
        WorldUIMain.Instance.CloseAllWindows();
        WorldUIMain.Instance.CloseAllUIPanel();
    }
    void AllianceDisMiss()
    {      
		WorldUIMain.Instance.CloseAllUIPanel();
    } 
    /// <summary>
    /// Finds the local player in the member list and asks the table for the value of permission row
    /// index at that player's rank. Returns -1 when the player is not found. InitAllianceLimit
    /// treats any result of 0 or less as not allowed.
    /// </summary>
    private int AllianceRankLevel(int index)
    {        
        foreach (var m in Game.AlliancesMgr.AllianceInfo.members)
        {          
            if (m.role_id == Game.Instance.ClientRoleInfo.role_id)
            {               
                int rank = m.rank;                
                int needRank = ExlField_AllianceLimit.GetAllianceLimitRank(index, rank); 
                return needRank;
            }
        }
        return -1;
    }
    /// <summary>
    /// Rebuilds only when the local player's own rank is among the changes; changes to other
    /// members are ignored.
    /// </summary>
    private void ReFreshList(List<S2CAllianceRankChange> changeRank)
    {       
        foreach (var cR in changeRank)
        {
            if (cR.role_id.Equals(Game.Instance.ClientRoleInfo.role_id))
            {
                if (ALimitParents != null)
                {
                    InitAllianceLimit();                    
                }
                break;
            }
        }
    }
    private void InitAllianceLimit()
    {
        NGUITools.ClearChildren(ALimitParents.transform,true); 
        GameObject obj = null;
        List<ExlRow> list = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.AllianceLimit.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.AllianceLimit.GetRowByIndex(i);
            if (line != null)
            {
                int IsShow = (int)line.GetRowField(ExlField_AllianceLimit.show_2);
                // Table rows are checked 1-based, so row index 0 is looked up as permission 1.
                if (IsShow == 1 && AllianceRankLevel(i+1)>0)
                {
                    list.Add(ExlDataMgr.AllianceLimit.GetRowByIndex(i));
                }
            }
        }
        // Ceiling division: with 9 buttons and MaxLineCount 4, 9 % 4 is 1, so 9 / 4 + 1 gives 3
        // rows; 8 buttons give exactly 2.
        int RowNum = (list.Count % MaxLineCount != 0) ? list.Count / MaxLineCount + 1 : list.Count / MaxLineCount;
        for (int i = 0; i < RowNum; i++)
        {
            obj = NGUITools.AddChild(ALimitParents, AllianceRowPrefab);
            SetRowName(obj);
            x = -220;
            y = 27;
            // Takes buttons from the front of the list, so the last row gets whatever remains,
            // e.g. 1 button out of 9.
            for (int j = 0; j < MaxLineCount && list.Count != 0; j++)
            {
                if (list[0] != null)
                {
                    SetPostion(NGUITools.AddChild(obj, AllianceLimitPrefab)).GetComponent<AllianceLimitList>().InitAllianceLimitList(list[0], this.gameObject);
                    list.RemoveAt(0); 
                }
            }
        }
        // Invoke resolves the method by name, so RefreshTable must keep that name. The table and
        // scroll view are fixed up 0.1 s after the rebuild.
        Invoke("RefreshTable", 0.1f);
    }
    private void RefreshTable()
    {
        ALimitParents.GetComponent<UITable>().Reposition();
        ALimitParents.transform.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds(true);
        ALimitParents.transform.parent.gameObject.GetComponent<UIScrollView>().ResetClipping();
    }
    /// <summary>
    /// Places the button at the cursor and moves the cursor 144 to the right, so four buttons sit
    /// at x -220, -76, 68 and 212.
    /// </summary>
    private GameObject SetPostion(GameObject obj)
    {
        obj.transform.localPosition = new Vector3(x, y);
        x += 144;
        return obj;
    }
    // 设置每行得名称
    private void SetRowName(GameObject obj)
    {
        obj.name = "row" + index;
        index++;
    }
    private void ClickViewPerTotal()
    {        
        GameObject apro = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceViewPerTotal", false);
        AllianceViewPerTotal avpt = apro.GetComponent<AllianceViewPerTotal>();
        avpt.InitViewPer();
    }
    private void ClickAllianceGiftBtn()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceGifts", CommonUIType.D);   
    }
    private void ClickChangeColor()
    {
		WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceChangeColor", CommonUIType.D);    
    }
    private void ClickDescriptionBtn()
    {
        WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceDescription", false);   
    }
    private void ClickManageApplicants()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceManageApplicants", CommonUIType.D);
    }
    private void ClickManageInvite()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceManageInvite", CommonUIType.D);
    }
    private void ClickBlackManage()
    {
        WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceBlackManage", CommonUIType.D);
    }
    /// <summary>
    /// Opens the member management panel and keeps its component, returning early when
    /// OpenCommonUIPanel gives null.
    /// </summary>
    void CreatManageMemberObj()
    {        
        GameObject manageMemberPrefab =WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceManageMember", CommonUIType.D);
        if (manageMemberPrefab == null) return;
        manageMember = manageMemberPrefab.GetComponent<AllianceManageMember>();
    }   
    
    /// <summary>
    /// The four member actions share one panel and differ only by the number passed: this one
    /// passes 2, ClickUpRoleRank 1, ClickDownRoleRank 0 and ClickDeleteRole -1.
    /// </summary>
    private void ClickTransterLeader()
    {
        CreatManageMemberObj();
        manageMember.InitAllianceManageMember(2);
    }
   private void ClickUpRoleRank()
   {
       CreatManageMemberObj();
       manageMember.InitAllianceManageMember(1);
   }
  private void ClickDownRoleRank()
  {
      CreatManageMemberObj();
      manageMember.InitAllianceManageMember(0);
  }
  private void ClickDeleteRole()
  {
      CreatManageMemberObj();
      manageMember.InitAllianceManageMember(-1);      
  }   
    private void ClickChangeNameBtn()
    {
		WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceChangeName", false);   
    }   
    private void ClickChangeRecruitBtn()
    {
	WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceOpenRecruitment", CommonUIType.D);
    }
    private void ClickChangeSignBtn(GameObject go)
    {
        int groupType = 0;
      if(go != null)
      {
           groupType = go.GetComponent<AllianceLimitList>().LimitId;
      }
        GameObject obj =WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceSelectIcon", false);               
        AllianceSelectIcon sIcon=obj.GetComponent<AllianceSelectIcon>();
        sIcon.InitAIcon(this.gameObject,1);        
    }
   /// <summary>
   /// Closes windows before opening AllianceLeaveOrDismissB. Callers must set dismiss.Type before
   /// its Create method, because the later click handler reads Type.
   /// </summary>
   private void CreatLeaveOrDismissObj()
   {
		WorldUIMain.Instance.CloseWindows(null);   
       GameObject leaveOrDissmiss = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceLeaveOrDismissB", false);        
       dismiss = leaveOrDissmiss.GetComponent<AllianceLeaveOrDismissB>();
   }
    // 玩家是否在联盟外
   private bool CheckPlayerOutAlliance()
   {      
       return false;
   }
    // 是否还有玩家在联盟中
   private bool CheckAllanceInOther()
   {      
       if(Game.AlliancesMgr.AllianceInfo.members.Count == 1)
       {
           if(Game.AlliancesMgr.AllianceInfo.members[0].role_id == Game.Instance.ClientRoleInfo.role_id)
           {              
               return false;
           }
           return true;
       }
       return true;
   }
   /// <summary>
   /// Disbanding is offered only to a player left alone in the alliance. Otherwise message -11125
   /// is shown and no window opens.
   /// </summary>
   private void ClickDismissBtn()
   {
       if(CheckAllanceInOther())
       {
		  Singleton<MessageTotalMgr>.Instance.PushMessage(-11125, false);
       }
       else
       {
           CreatLeaveOrDismissObj();          
           dismiss.Type = 1;
           dismiss.CreateDisbandAlliance();
       }
    }
    private void ClickLeaveBtn()
   {
       CreatLeaveOrDismissObj();      
       dismiss.Type = 0;
       dismiss.CreateLeaveAlliance();
    }
}
