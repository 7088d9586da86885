/*
 * Runs the alliance panel for a player who is not yet in an alliance. It lists recommended
 * alliances, searches by name, gates alliance creation, and shows two kinds of application lists.
 * Requests go out through GameSendMsg with a LittleLoading spinner opened first. The Game.Instance
 * events subscribed in OnEnable deliver the replies, and their handlers close the spinner and
 * rebuild rows. Rows are AllianceJoinList components kept in two pools, one under JoinListParents
 * for recommendations and one under InviteParents for applications. Pooled rows are hidden rather
 * than destroyed so they can be reused. The state field records the active tab, so that a change
 * in the invite count refreshes the list shown on that tab.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class AllianceJoinUI : MonoBehaviour
{
	/// <summary>
	/// Running counter passed to each recommended row. It is incremented per row and is not reset
	/// when the list is rebuilt.
	/// </summary>
	private int index;
	private GameObject AllianceListPrefab;
	public GameObject JoinListParents;
	public GameObject InviteParents;
	public UIInput ChooseName;
	public UIInput AllianceTag;
	public UIInput InputAllianceName;
	public UITexture AIcon;
	public GameObject HongDianSpr;
	public UILabel CountLab;
	public UILabel TipLab;
	public UILabel NoAlliacneTiplab;
	public UILabel BrowseSymbolBtnLabel;
	public UILabel CreateAliianceBtnLabel;
	
	public GameObject CreateBtn;
	public UILabel CreateBtnLab;
	
	public GameObject JoinBtn;
	public UILabel JoinBtnLab;
	
	public GameObject InvitesBtn;
	public UILabel InvitesBtnLab;
	
	/// <summary>
	/// Recommended rows shown in the current list, searched by AllianceApplySuccess to find the row
	/// whose Join button must be disabled.
	/// </summary>
	public List<AllianceJoinList> AllicesList = new List<AllianceJoinList>();
	/// <summary>
	/// Pool of every row created under JoinListParents, whether active or hidden.
	/// </summary>
	private List<AllianceJoinList> totalJoinList = new List<AllianceJoinList>();
	private bool AtJoinPage;
	/// <summary>
	/// Tab marker set by the click handlers: 1 create, 2 join, 3 after ClickInvitesBtn or
	/// SelectInvitesBtn, 4 after SelectSentBtn.
	/// </summary>
	private int state = 0;
	
	private static readonly int MinInputNum = 3;
	
	/// <summary>
	/// Shared list of alliances the player has already applied to; GetS2CAllicesList disables the
	/// Join button of any recommended alliance whose id appears here.
	/// </summary>
	public static List<net_pb.PBAlliance> AllicesApplyLists = new List<net_pb.PBAlliance>();
	
	/// <summary>
	/// Entries currently shown under InviteParents, replaced by each application-list response and
	/// trimmed by AllianceNoInPlayerOpt.
	/// </summary>
	private List<net_pb.PBAlliance> AllicesApplyList = new List<net_pb.PBAlliance>();
	/// <summary>
	/// When false, the next AllianceGetMyApply response only refreshes the cached lists and draws
	/// no rows.
	/// </summary>
	private bool ShowApply = true;

	private void Awake()
	{
		gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1013), 0, false);
		if (BrowseSymbolBtnLabel != null)
		{
			BrowseSymbolBtnLabel.text = ExlDataMgr.GetText(188);
		}
		if (CreateAliianceBtnLabel != null)
		{
			CreateAliianceBtnLabel.text = ExlDataMgr.GetText(189);
		}
	}
	
	private void Start()
	{
		// Loads the row prefab before the first list request, because both pool methods
		// instantiate it when no hidden row is free.
		AllianceListPrefab = GameAssetCache.LoadPrefab ("Prefabs/Alliance/AllianceJoinList", false, true, true) as GameObject;
		LittleLoading.Open (10f);
		GameSendMsg.C2SAllianceList ();
		// Subscribed in Start and removed in OnDestroy rather than OnEnable and OnDisable, so
		// apply confirmations still reach the rows while the panel is inactive.
		Game.Instance.AllianceApplySuccess+=AllianceApplySuccess;
		
	}
	
	private  void OnEnable()
	{
		Game.Instance.AllicesList+=GetS2CAllicesList;
		Game.Instance.AllianceGetMyApplyResp+=AllianceGetMyApply;
		Game.Instance.AllianceGetInvitedMyApplyResp+=AllianceGetInvitedMyApply;
		Game.Instance.AllianceNoInPlayerOpt+=AllianceNoInPlayerOpt;
		Game.Instance.AllianceMyInviteSendCount+=AllianceNoMySendCount;
		Game.Instance.AllianceJoinOrCreate+=AllianceJoinOrCreatSucc;
		// When the panel is re-enabled on the join tab, the list is refreshed through the same
		// path as the search button, using whatever text is still in the input.
		if(AtJoinPage==true)
			ClickCancelBtn();
	}
	
	private void OnDisable()
	{
		Game.Instance.AllicesList-=GetS2CAllicesList;
		Game.Instance.AllianceGetMyApplyResp-=AllianceGetMyApply;
		Game.Instance.AllianceGetInvitedMyApplyResp-=AllianceGetInvitedMyApply;
		Game.Instance.AllianceNoInPlayerOpt-=AllianceNoInPlayerOpt;		
		Game.Instance.AllianceMyInviteSendCount-=AllianceNoMySendCount;
		Game.Instance.AllianceJoinOrCreate-=AllianceJoinOrCreatSucc;		
	}
		private void OnDestroy()
	{
		Game.Instance.AllianceApplySuccess-=AllianceApplySuccess;
	}

	private  void AllianceJoinOrCreatSucc()
	{
		// Closes the spinner and switches to the main alliance panel once joining or creating
		// succeeds.
		LittleLoading.Close ();
		WorldUIMain.Instance.OpenMainFuncUIPanel("Prefabs/Alliance/AllianceMainUI");
	}
	
	
	private  void ClickCancelBtn()
	{
		// An empty search box requests the full recommended list instead of a search.
		if(InputAllianceName.value == string.Empty)
		{
			LittleLoading.Open(10f);
			GameSendMsg.C2SAllianceList();
		}
		else
		{
				// Names shorter than MinInputNum (3) get a dialog and no request; for example,
				// "ab" stops here.
				if(InputAllianceName.value.Length<MinInputNum)
				{
					MessageCase msg = new MessageCase();
					msg.ShowSingleBtn(ExlDataMgr.GetText(1143), null);
					return;
				}
				// The name is accepted if it matches either of the two patterns read from game
				// config entries 7 and 8; otherwise an error message is pushed and nothing is
				// sent.
				Regex regex = new Regex(ExlField_GameConfig.GetArg1(7));
				Regex regex1 = new Regex(ExlField_GameConfig.GetArg1(8));
				bool x = regex.IsMatch(InputAllianceName.value);
				bool y = regex1.IsMatch(InputAllianceName.value);
				if(x == true||y == true)
				{
					LittleLoading.Open(10f);
					// The applications request goes out with the search, and ShowApply is cleared
					// so its reply only refreshes AllicesApplyLists, letting the search results
					// mark alliances already applied to.
					GameSendMsg.AllianceGetMyApplyList();
					GameSendMsg.C2SAllianceCancel(InputAllianceName.value);
					ShowApply = false;
				}
				else
				{
					Singleton<MessageTotalMgr>.Instance.PushMessage(-120000, false);
				}
			}
	}
	
	private void AllianceNoMySendCount()
	{
		LittleLoading.Close ();
		if(!Game.AlliancesMgr.AllianceState)
		{
			// The red dot and count only show while the player has no alliance and the count is
			// positive; the tab that is open (state 3 or 4) is then refetched so it shows the new
			// entries.
			if(Game.AlliancesMgr.MySentInviteCount>0)
			{
				HongDianSpr.gameObject.SetActive(true);
				if(state == 3)
				{
					LittleLoading.Open(10f);
					GameSendMsg.AllianceGetInvitedMyApplyList ();
				}
				else if(state == 4)
				{
					LittleLoading.Open(10f);
					GameSendMsg.AllianceGetMyApplyList();
					ShowApply =true;
				}
				// Caps the badge text, so a count of 150 shows "99+" and 42 shows "42".
				if(Game.AlliancesMgr.MySentInviteCount>99)
				{
					CountLab.text ="99+";
				}
				else
				{
			CountLab.text = Game.AlliancesMgr.MySentInviteCount.ToString();
				}
			}
			else
			{
				HongDianSpr.gameObject.SetActive(false);
			}
		}
		else
		{
			HongDianSpr.gameObject.SetActive(false);
		}
	}
	
	private  void AllianceApplySuccess(long allianceId)
	{
		LittleLoading.Close();
		foreach (AllianceJoinList current in AllicesList)
		{
			// Ids are matched against the rows currently listed; only the first match is disabled,
			// and the pushed message includes that alliance's name.
			if(current.Id == allianceId)
			{
				current.JoinBtn.isEnabled = false;
				Singleton<MessageTotalMgr>.Instance.PushMessage(45, false, new object[]
				{
					current.AllianceName,
				});
				break;
			}		
		}
	}
	
	
	
	private void ClearTransform()
	{
		// Hides every child instead of destroying it, which returns the rows to the pool for
		// GetFreeAllianceJoinList.
		if(JoinListParents.transform.childCount>0)
		{
			for(int i =0;i<JoinListParents.transform.childCount;i++)
			{
				JoinListParents.transform.GetChild(i).gameObject.SetActive(false);
			}	
		}	
	}
	
	private void GetS2CAllicesList()
	{
		ClearTransform();
		LittleLoading.Close();
		AllicesList.Clear();
		NoAlliacneTiplab.gameObject.SetActive(false);
		// An empty server list shows only the no-alliance tip and leaves every row hidden.
		if(Game.AlliancesMgr.AllianceList.Count<=0)
		{
			NoAlliacneTiplab.gameObject.SetActive(true);
			return;
		}
		foreach(net_pb.PBAlliance allince in Game.AlliancesMgr.AllianceList)
		{
			AllianceJoinList joinlist=GetFreeAllianceJoinList();
			// Rows are reused, so the Join button is re-enabled first and then disabled only if
			// the alliance id is in AllicesApplyLists.
			joinlist.JoinBtn.isEnabled=true;
			foreach(net_pb.PBAlliance al in AllicesApplyLists)
			{
				if(allince.id == al.id)
				{
					joinlist.JoinBtn.isEnabled=false;
					break;	
				}
			}
			AllicesList.Add(joinlist);
			joinlist.InitAllianceRecommend(allince,0,index);
			index++;
		}
		
		// Re-laid out after all rows are activated so the table spacing matches the new row count.
		JoinListParents.GetComponent<UITable>().Reposition();
	}
	
	private AllianceJoinList GetFreeAllianceJoinList()
	{
		// Returns the first hidden pooled row, reactivated; null entries are skipped. When none is
		// free, a new row is instantiated under JoinListParents and added to the pool.
		foreach(AllianceJoinList btn in totalJoinList)
		{
			if(btn!= null && !btn.gameObject.activeSelf)
			{
				btn.gameObject.SetActive(true);
				return btn;
			}
		}
		GameObject msg =  NGUITools.AddChild(JoinListParents, AllianceListPrefab);
		AllianceJoinList joinlist = msg.GetComponent<AllianceJoinList>();
		totalJoinList.Add(joinlist);
		return joinlist;
	}
	
	private void AllianceNoInPlayerOpt(net_pb.S2CAllianceOperate NoOpt)
	{
		LittleLoading.Close();
		// Finds the shown entry whose id equals the operated role id, removes it and redraws the
		// rest. The break right after Remove keeps the foreach from continuing over the changed
		// list. opt_type 1 redraws as type 1 rows, any other value as type 2.
		foreach(net_pb.PBAlliance allianceApply in AllicesApplyList)
		{
			if(allianceApply.id == NoOpt.be_opt_role_id)
			{
				AllicesApplyList.Remove(allianceApply);
				ClearInvitesList();
				if(NoOpt.opt_type == 1)
				{
					CreatAllianceInvitesApply(1);
				}
				else
				{
					CreatAllianceInvitesApply(2);
				}
				break;
			}
		}
	}
	
	private void AllianceGetMyApply(List<net_pb.PBAlliance> AllianceMyApplyList)
	{
		// Search path: no rows are drawn. Both the instance field and the static field end up
		// referencing the incoming list object.
		if(ShowApply == false)
		{
			if(AllicesApplyList.Count != 0)
			{
				AllicesApplyList.Clear();
			}
			if(AllicesApplyLists.Count != 0)
			{
				AllicesApplyLists.Clear();
			}
			AllicesApplyLists = AllianceMyApplyList;
			AllicesApplyList = AllianceMyApplyList;
		}
		else
		{
			LittleLoading.Close();
			TipLab.gameObject.SetActive(false);
			// Display path: an empty reply shows tip text 46, then the rows are redrawn as type 1.
			if(AllianceMyApplyList.Count == 0)
			{
				TipLab.gameObject.SetActive(true);
				TipLab.text = ExlDataMgr.GetText(46);
			}
			if(AllicesApplyList.Count != 0)
			{
				AllicesApplyList = new List<net_pb.PBAlliance>();
			}
			AllicesApplyList = AllianceMyApplyList;
			ClearInvitesList();
			CreatAllianceInvitesApply(1);
		}
	}
	
	/// <summary>
	/// Shows the list fetched by AllianceGetInvitedMyApplyList, with tip text 47 when it is empty,
	/// and draws its entries as type 2 rows.
	/// </summary>
	private void AllianceGetInvitedMyApply(List<net_pb.PBAlliance> AllianceInvitedMyApplyList)
	{
		LittleLoading.Close();
		TipLab.gameObject.SetActive(false);
		if(AllianceInvitedMyApplyList.Count == 0)
		{
			TipLab.gameObject.SetActive(true);
			TipLab.text = ExlDataMgr.GetText(47);
		}
		if(AllicesApplyList.Count != 0)
		{
			AllicesApplyList = new List<net_pb.PBAlliance>();
		}
		AllicesApplyList = AllianceInvitedMyApplyList;
		ClearInvitesList();
		CreatAllianceInvitesApply(2);
	}
	
	
	private void CreatAllianceInvitesApply(int Type)
	{
		int nums = 0;
		// Every entry in AllicesApplyList gets one pooled row under InviteParents, initialised
		// with the given type and a fixed index of 0.
		foreach(net_pb.PBAlliance alliances in AllicesApplyList)
		{
			AllianceJoinList joinList=GetFreeJoinList();
			joinList.InitAllianceRecommend(alliances,Type,0);
			nums++;	
		}
		InviteParents.GetComponent<UITable>().Reposition();
	}  		
	
	private AllianceJoinList GetFreeJoinList()
	{
		// Same pooling as GetFreeAllianceJoinList, but it draws on totalList and parents new rows
		// to InviteParents, so the two lists never share rows.
		foreach(AllianceJoinList btn in totalList)
		{
			if(btn!= null && !btn.gameObject.activeSelf)
			{
				btn.gameObject.SetActive(true);
				return btn;
			}
		}
		GameObject msg =  NGUITools.AddChild(InviteParents, AllianceListPrefab);
		AllianceJoinList joinlist = msg.GetComponent<AllianceJoinList>();
		totalList.Add(joinlist);
		return joinlist;
	}
	private  void ClearInvitesList()
	{
		if(InviteParents.transform.childCount>0)
		{
			for(int i =0;i<InviteParents.transform.childCount;i++)
			{
				InviteParents.transform.GetChild(i).gameObject.SetActive(false);
			}	
		}	
	}
	
	private List<AllianceJoinList> totalList = new List<AllianceJoinList>();
	
	
	//搜索联盟
	private void ClickJoinBtn()
	{
		AtJoinPage = true;
		state = 2;
		// Swaps the radio visuals so Join appears selected; AtJoinPage makes OnEnable refresh the
		// list later.
		Game.Instance.ChangeRadioButton(0,JoinBtn, 120);
		Game.Instance.ChangeRadioButton(1,CreateBtn, 120);
	}
	
	//创建联盟
	private void ClickCreateBtn()
	{		
		// Creating requires the CVBase building at level 5 or higher.
		if(Game.CityMgr.BuildLevel(BuildingType.CVBase) >= 5)	
		{
			JoinBtn.GetComponent<UIRadioButton>().Set(false);	
			CreateBtn.GetComponent<UIRadioButton>().Set(true);
		
			AtJoinPage = false;
			state = 1;	
			Game.Instance.ChangeRadioButton(0,CreateBtn, 120);
			Game.Instance.ChangeRadioButton(1,JoinBtn, 120);
			
		
		}
		else
		{
			// Below level 5 the radio buttons are forced back to Join and a message is pushed with
			// the name of building 1 and the required level 5.
			JoinBtn.GetComponent<UIRadioButton>().Set(true);
			CreateBtn.GetComponent<UIRadioButton>().Set(false);
			string name = ExlField_Building.GetBuildingName(1);
			Singleton<MessageTotalMgr>.Instance.PushMessage(-11008, false, new object[]
			{ 
				name,5
			});
		}
	
	}
	
	//申请&邀请情况
	private void ClickInvitesBtn()
	{
		AtJoinPage = false;
		state = 3;
		
		// Both the Join and Create buttons are set to state 1 before the fetch.
		Game.Instance.ChangeRaidoBtnState(1,JoinBtn, JoinBtnLab);
		Game.Instance.ChangeRaidoBtnState(1,CreateBtn, CreateBtnLab);
		
		LittleLoading.Open (10f);
		GameSendMsg.AllianceGetInvitedMyApplyList ();
	}
	
	//区分申请状态:已发出申请,已发出邀请
	private void SelectSentBtn()
	{
		state = 4;
		LittleLoading.Open (10f);
		GameSendMsg.AllianceGetMyApplyList ();
		ShowApply = true;
	}
	
	private void SelectInvitesBtn()
	{
		// Fetches the list that AllianceGetInvitedMyApply displays; unlike SelectSentBtn, it
		// leaves ShowApply unchanged.
		state = 3;
		LittleLoading.Open (10f);
		GameSendMsg.AllianceGetInvitedMyApplyList ();
	}
	
	private  string sIconName = "AllianceSymbol0";
	
	//刷新联盟图标
	private void AcceptIcon(string iconName)
	{
		// Stores the icon name so ClickCreateAlliance sends it, and previews it from
		// Textures/AllianceIcon/.
		sIconName = iconName;
		string strPath = "Textures/AllianceIcon/" + sIconName;
		AIcon.mainTexture =Resources.Load(strPath) as Texture;
		WorldUIMain.Instance.CloseWindows(null);
	}
	
	private void ClickCreateAlliance()
	{
		// Sends the raw name and tag text with no length or pattern check; AllianceJoinOrCreatSucc
		// handles the success reply.
		GameSendMsg.C2SCreatAlliance(ChooseName.value, AllianceTag.value,sIconName);
	}
	
	//选择联盟icon
	private void ClickChooseSymbol()
	{	
		GameObject objIcon = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceSelectIcon", false);
		AllianceSelectIcon sIcon = objIcon.GetComponent<AllianceSelectIcon>();
		// Passes this panel's GameObject to the icon picker along with 0.
		sIcon.InitAIcon(gameObject, 0);
	}
	
}//class AllianceJoinUI
