/*
 * Shows one alliance's comment board. C2SGetCommrnList requests page 1, and InitS2CCommentList
 * replaces the stored comments with the reply. Comments are then sorted newest first and drawn as
 * pooled AllianceLeaveMessageList rows under LeaveMessageParents. PostCommentUpdate puts a single
 * new comment at the front and redraws the same way. Re-enabling the panel refreshes the relative
 * times of the rows already shown.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 留言板
/// </summary>
public class AllianceLeaveMessage : MonoBehaviour 
{
	/// <summary>
	/// Last page number requested. C2SGetCommrnList resets it to 1 and GetAllianceCommentList
	/// advances it.
	/// </summary>
	private int index = 0;
    private long AllianceId;
	private GameObject leaveMessListPrefab;
	/// <summary>
	/// Suffix counter for naming new row objects; PostCommentUpdate resets it to 0.
	/// </summary>
	private int i;

    private List<net_pb.PBAllianceComment> _AllianceComment = new List<net_pb.PBAllianceComment>();

    public List<net_pb.PBAllianceComment> AllianceComment
	{
		get
		{
			return _AllianceComment;
		}
		set
		{
			_AllianceComment = value;
		}
	}
	
	private bool IsFirstTime = true;
	public GameObject LeaveMessageParents;
	/// <summary>
	/// Rows shown in the current rendering, as opposed to totalMsgList, which holds every row ever
	/// created.
	/// </summary>
	private List<AllianceLeaveMessageList> messagelist = new List<AllianceLeaveMessageList>();
	private List<AllianceLeaveMessageList> totalMsgList = new List<AllianceLeaveMessageList>();
	
	void Awake()
	{
		gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(117), 0, false);
    }
	
	private void OnEnable()
	{
		// Marks the comment panel as the open alliance panel for as long as it is enabled.
		Game.AlliancesMgr.CurrAllianceOpenPanel = EAllianceOpenPanelType.ECommentPanel;
        Game.Instance.AllianceCommentResp += InitS2CCommentList;
		
		// Rows may already exist from an earlier visit, so their relative times are recomputed on
		// every enable.
		RefreshTime();
	}
	
	void OnDisable()
	{
        Game.Instance.AllianceCommentResp -= InitS2CCommentList;
		Game.AlliancesMgr.CurrAllianceOpenPanel = EAllianceOpenPanelType.ENone;
	}
	
	public void C2SGetCommrnList(long allianceId)
	{
		IsFirstTime = false;
		index = 1;
		AllianceId = allianceId;
		LittleLoading.Open(10f);
		// Page numbering starts at 1; the alliance id is kept so GetAllianceCommentList can
		// request later pages.
		GameSendMsg.AllianceGetCommentList(allianceId, index);
	}
	
	private void PostCommentUpdate(net_pb.PBAllianceComment comment)
	{
		LittleLoading.Close();
		// The new comment goes to the front and everything is redrawn, so it appears with the
		// existing ones.
		AllianceComment.Insert(0,comment);
		i=0;
		ClearMessageParents();
		InitLeaveMessage();
	}

	void LeaveMessageTabel()
	{
		LeaveMessageParents.GetComponent<UITable>().RepositionLate();
      ((GameObject)LeaveMessageParents.transform.parent.gameObject).GetComponent<UIScrollView>().RepositionLate();
	}
	
	void Update()
	{
	}
	
	void GetAllianceCommentList()
	{
		// Integer page count, for example 45 comments at 20 per page gives 2. The next page is
		// requested only while the last requested index is below that count, so with index 1 only
		// page 2 is fetched.
		int alliancePage = Game.AlliancesMgr.AllianceInfo.total_comment_count / Game.AlliancesMgr.CommentOnceCount;
		if(alliancePage > 0 && alliancePage > index )
		{	
			index++;
			LittleLoading.Open(10f);
			GameSendMsg.AllianceGetCommentList(AllianceId, index);
		}
		GameDebug.Log("%%%%%%%%%%%%%%%%%GetAllianceCommentList%%%%%%%%%%%%%%%%%" + index, "MyDebug=");
	}
	
	void ClearMessageParents()
	{
		if(LeaveMessageParents.transform.childCount > 0)
		{
			for(int i = 0; i < LeaveMessageParents.transform.childCount; i++)
			{
				LeaveMessageParents.transform.GetChild(i).gameObject.SetActive(false);
			}
			// The tracked-row list is only cleared when there were children to hide.
			messagelist.Clear();
		}
	}

	void InitS2CCommentList(List<net_pb.PBAllianceComment>Comment)
	{
        LittleLoading.Close();
        // The reply replaces the stored comments instead of being appended to them.
        if (AllianceComment.Count != 0)
		{
			AllianceComment.Clear();
		}
		foreach(net_pb.PBAllianceComment comment in Comment)
	
		{
			AllianceComment.Add(comment); 
		}
		ClearMessageParents();
		InitLeaveMessage();
	}
	
	void CreatLeaveMessageOnce(net_pb.PBAllianceComment aComm)
	{
		AllianceLeaveMessageList msgList = GetFreeMsgList();
		messagelist.Add(msgList);
		msgList.InitLeaveMessageList(aComm);
	}
	
	AllianceLeaveMessageList GetFreeMsgList()
	{
		foreach (AllianceLeaveMessageList mlist in totalMsgList)
		{
			if (mlist != null && !mlist.gameObject.activeSelf)
			{
				mlist.gameObject.SetActive(true);
				return mlist;
			}
		}
		if(leaveMessListPrefab == null)
		{
			leaveMessListPrefab = GameAssetCache.LoadPrefab ("Prefabs/Alliance/AllianceLeaveMessageList", false, true, true)  as GameObject;
		}
        GameObject newGo = NGUITools.AddChild(LeaveMessageParents, leaveMessListPrefab);
		newGo.name = leaveMessListPrefab.name + string.Format("{0:d2}",i);
		i ++;
		if(newGo == null)
		{
            Debug.LogError("msglist is null");
		}
        AllianceLeaveMessageList msg = newGo.GetComponent<AllianceLeaveMessageList>();
        totalMsgList.Add(msg);
        return msg;
    }
	
	void RefreshTime()
	{
		foreach(AllianceLeaveMessageList mlist in messagelist)
		{
			mlist.InitTime();
		}
	}
	
	
	
	void InitLeaveMessage()
	{
		net_pb.PBAllianceComment TempComm = new net_pb.PBAllianceComment();
		// Bubble sort in place by create_time, descending: each pass carries a larger time toward
		// the front. For times [5, 9, 7] the result is [9, 7, 5], so the newest comment is at
		// index 0.
		for(int firstIndex = 0; firstIndex < AllianceComment.Count; firstIndex++)
		{
			for(int lastIndex = AllianceComment.Count-1; lastIndex > firstIndex; lastIndex--)
			{
				if(AllianceComment[lastIndex].create_time > AllianceComment[lastIndex - 1].create_time)
				{
					TempComm = AllianceComment[lastIndex -1];
					AllianceComment[lastIndex -1] = AllianceComment[lastIndex];
					AllianceComment[lastIndex] = TempComm;
				}
			}
		}
		for(int i = 0;i<AllianceComment.Count;i++)
		{
			CreatLeaveMessageOnce(AllianceComment[i]);
		}
		// Layout is repositioned late for both the table and its parent scroll view after the rows
		// are activated.
		LeaveMessageParents.GetComponent<UITable>().RepositionLate();
        ((GameObject)LeaveMessageParents.transform.parent.gameObject).GetComponent<UIScrollView>().RepositionLate();
    }

	void ClickInputLeaveMessage()
	{
		GameObject leaveMessageObj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceLeaveMessageInput");
        if (leaveMessageObj == null)
        {
            return;
        }
		AllianceLeaveMessageInput leaveInput = leaveMessageObj.GetComponent<AllianceLeaveMessageInput>();
        // Hands the input panel the alliance id to post to, plus this board's GameObject.
        leaveInput.InitInfo(AllianceId, gameObject);
    }
    
}
