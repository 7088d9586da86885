/*
 * Drives a three-tab hall-of-war panel: war list, alliance resource help and building upgrade.
 * While it is enabled, alliance membership triggers a server request for alliance marches. The
 * reply closes the loading overlay, stores the message and rebuilds a pooled list of defend rows,
 * then rally rows. Tab handlers set state to 1, 2 or 3 and call HideAll with panel index 0, 1 or
 * 2. Traffic and upgrade content are built on the first visit only.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class DockArtiUI : MonoBehaviour
{
	public   UILabel RallBuff;
	public   UILabel TrafficBuff;
	public   UILabel RecourBuff;
	public   UILabel NoHallWarLab;
	public   UILabel TrafficDesc;
	public   GameObject Warpic;
	public   GameObject[] GameDesc;
	public  GameObject[] Buttons;
	public  GameObject[] GameObjs;
	public  GameObject[] GameGrid;
	public static DockArtiUI CB;
	[HideInInspector]public S2CBuildingInfo info;
	/// <summary>
	/// Selected tab: 1 war, 2 traffic, 3 upgrade; only 1 lets the empty-list label show.
	/// </summary>
	private int state;
	private int statewar;
	/// <summary>
	/// Set to 1 after the first traffic tab visit so the traffic item is instantiated only once;
	/// stateup does the same for the upgrade list.
	/// </summary>
	private int statetraffic;
	private int stateup;


	private GameObject CityBuildingUpPrefab;
	private GameObject HallOfWarListPerfab;
	/// <summary>
	/// Pool of war row objects under GameGrid[0]; rows are hidden and reused rather than destroyed.
	/// </summary>
	private List<GameObject> WarList = new List<GameObject>();
	private List<PBMarchInfo> AllMarches = new List<PBMarchInfo>();


	/// <summary>
	/// Starts as a new message rather than null so CheckAllianceState and the click handlers can
	/// read it before any reply arrives.
	/// </summary>
	private S2CAllianceMarches marches = new S2CAllianceMarches();
	void Awake ()
	{
		state = 1;
		CB = this;
		HallOfWarListPerfab = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/DockArti/WarItemList");
		CityBuildingUpPrefab = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/CityUI/BuildingUpItemList");
		Warpic.SetActive(true);
		

	}

	void Start ()
	{
		Game.Instance.ChangeRadioButton( 0,  Buttons[ 0 ] ,  120 );
		Game.Instance.ChangeRadioButton( 1,  Buttons[ 1 ] ,  120 );
		Game.Instance.ChangeRadioButton( 1,  Buttons[ 2 ] ,  120 );

	}

	void OnEnable ()
	{
		//先默认开启
		CheckAllianceState();

		// Buff labels are read on each enable; only RecourBuff is refreshed again later, by
		// BuildUpdate.
		RallBuff.text = GameCoinUtil.ToQianFenHaoString (Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue (44));
		TrafficBuff.text =  GameCoinUtil.ToQianFenHaoString (Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue (43));
		RecourBuff.text = GameCoinUtil.ToQianFenHaoString (Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue (50));
		// Handlers added here are removed in OnDisable, so events reach the panel only while it is
		// active.
		Game.Instance.HallWarAllianceMarches += S2CAllianceMarches;
		Game.Instance.AllianceWarCountUpdate += AllianceWarChangeUpdate;
		Game.Instance.OneFormation += UpdateOneFormation;
		Game.Instance.MainCityDataEvt += BuildUpdate;
	}

	void OnDisable ()
	{
		Game.Instance.HallWarAllianceMarches -= S2CAllianceMarches;
		Game.Instance.AllianceWarCountUpdate -= AllianceWarChangeUpdate;
		Game.Instance.OneFormation -= UpdateOneFormation;
		Game.Instance.MainCityDataEvt -= BuildUpdate;
	}

	void S2CAllianceMarches (S2CAllianceMarches Marches)
	{
		LittleLoading.Close();
		marches = Marches;
		Game.QueTimeMgr.StartCountDown();

		// Clearing before AddRange keeps AllMarches to this reply alone; without it, entries from
		// earlier replies would accumulate.
		if(AllMarches.Count > 0)
		{
			AllMarches.Clear();
		}
		AllMarches.AddRange(Marches.rally_marches);
		AllMarches.AddRange(Marches.defend_marches);
		CreatHallOfWarList();
		NoHallWarLabState(AllMarches, 1);
	}

	void ClickWarDefenseBtn()
	{
		NoHallWarLabState(marches.rally_marches, 1);
	}

	void ClickWarRally()
	{
		NoHallWarLabState(marches.rally_marches, 0);
	}


	/// <summary>
	/// All rows are hidden first, then each march takes the first hidden row or a new one under
	/// GameGrid[0]. For example, 3 pooled rows with 2 defend and 2 rally marches reuse three rows
	/// and create one. Each march type gets its own troop list.
	/// </summary>
	void CreatHallOfWarList()
	{
		SetFalseWarList();
		Warpic.SetActive(false);

		foreach(PBMarchInfo MarInfo in marches.defend_marches)
		{
			GameObject WarSingleList = null;
			WarSingleList = FindAWarlist();
			if(WarSingleList == null)
			{
				WarSingleList = NGUITools.AddChild(GameGrid[ 0 ], HallOfWarListPerfab );
				WarList.Add(WarSingleList);
				
			}
			
			WarSingleList.SetActive(true);
			WarItemList InitWar = (WarItemList)WarSingleList.GetComponent<WarItemList>();
			InitWar.InitHallOfWarList(MarInfo, (int)MarchInfo_EType.MarchInfo_EType_Defend, marches.defend_troops, marches);
		}

		//显示攻击列表
		foreach(PBMarchInfo MarInfo in marches.rally_marches)
		{
			GameObject WarSingleList = null;
			WarSingleList = FindAWarlist();
			if(WarSingleList == null)
			{
				WarSingleList = NGUITools.AddChild(GameGrid[ 0 ], HallOfWarListPerfab );
				WarList.Add(WarSingleList);
				
			}
			
			WarSingleList.SetActive(true);
			WarItemList InitWar = (WarItemList)WarSingleList.GetComponent<WarItemList>();
			InitWar.InitHallOfWarList(MarInfo, (int)MarchInfo_EType.MarchInfo_EType_Rally, marches.rally_troops, marches);
		}

	
	// Layout runs after all rows are activated and filled so the table and its parent's scroll
	// view match the new row set.
	GameGrid[ 0 ].GetComponent<UITable>().Reposition();
	GameGrid[ 0 ].transform.parent.GetComponent<UIScrollView>().RepositionLate();

	}

	/// <summary>
	/// Deactivates every pooled row; must run before FindAWarlist, which hands out only inactive
	/// rows, or every call would create new rows.
	/// </summary>
	void SetFalseWarList()
	{
		if(WarList == null || WarList.Count == 0)
		{
			return;
		}
		foreach(GameObject dockUi in WarList)
		{
			if(dockUi.activeSelf)
			{
				dockUi.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Returns the first inactive row, or null when the pool is empty or all rows are in use, in
	/// which case the caller instantiates one.
	/// </summary>
	GameObject FindAWarlist()
	{
		if(WarList == null || WarList.Count == 0)
		{
			return null;
		}
		foreach(GameObject dockUi in WarList)
		{
			if(!dockUi.activeSelf)
			{
				return dockUi;
			}
		}
		return null;
		
	}

	void AllianceWarChangeUpdate ()
	{
		LittleLoading.Open(10);
		GameSendMsg.HallOfWarAllianceMarches();

	}

	void BuildUpdate()
	{
		RecourBuff.text = GameCoinUtil.ToQianFenHaoString (Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue (50));
	}

	void UpdateOneFormation(S2CWarShipFormation info)
	{
		LittleLoading.Close();
	}

	/// <summary>
	/// Stores the building info that UpByDockAirt passes to the upgrade list, so this must run
	/// before the upgrade tab is first opened. HideAll hides Warpic, so it is turned back on
	/// afterwards.
	/// </summary>
	public void Init (S2CBuildingInfo info)
	{

		this.info = info;
		GameObject Howltprefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
		GameObject Howltitem = NGUITools.AddChild (gameObject, Howltprefab);
		CommonUITitle ItemTitle = Howltitem.GetComponent<CommonUITitle>();
		ItemTitle.Init (info, null, null, -1);
		ItemTitle.InitStrategyId (false, 0);
		HideAll();
		Warpic.SetActive(true);
	}

	void CheckAllianceState()
	{
		 
  
		// Outside an alliance no request is sent; the empty-list label is judged from the stored
		// marches.
		if(!Game.AlliancesMgr.AllianceState)
		{
			NoHallWarLabState(marches.rally_marches, 0);
		}
		else
		{
			LittleLoading.Open(10);
			GameSendMsg.HallOfWarAllianceMarches();
		}

	}

	
	/// <summary>
	/// Shows the empty-list label only when the list is empty and the war tab is selected; on the
	/// traffic tab (state 2) it stays hidden even with no marches.
	/// </summary>
	void NoHallWarLabState (List<PBMarchInfo> MInfo, int index)
	{
		if (MInfo.Count <= 0 && state == 1)
		{
			NoHallWarLab.gameObject.SetActive (true);
		}
		else
		{
			NoHallWarLab.gameObject.SetActive (false);
		}

	}

	void WarBtn ()
	{
		state = 1;
		HideAll();
		Warpic.SetActive(true);
	  	Game.Instance.ChangeRadioButton(0, Buttons[ 0 ] , 120);
		Game.Instance.ChangeRadioButton(1, Buttons[ 1 ] , 120);
		Game.Instance.ChangeRadioButton(1, Buttons[ 2 ] , 120);
		statewar = 1;
	}



	void ShowWarItemList()
	{
		if(!Game.AlliancesMgr.AllianceState)
		{
			NoHallWarLabState(AllMarches, 0);
		}
		else
		{
			LittleLoading.Open(10);
			GameSendMsg.HallOfWarAllianceMarches();

		}
	}

	void TrafficBtn ()
	{
		state = 2;
		HideAll(1);
		if(statetraffic == 0)
		{
	  	ShowTrafficItemList();
		}

		Game.Instance.ChangeRadioButton(1,  Buttons[ 0 ] , 120);
		Game.Instance.ChangeRadioButton(0, Buttons[ 1 ] , 120);
		Game.Instance.ChangeRadioButton(1, Buttons[ 2 ] , 120);
		statetraffic = 1;
	}

	void ShowTrafficItemList ()
	{
		GameObject Howltprefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/TrafficItem");
		GameObject Howltitem = NGUITools.AddChild (GameGrid[ 1 ], Howltprefab);
		TrafficItem ItemTitle = Howltitem.GetComponent<TrafficItem>();
		ItemTitle.InitAllianceResourceHelp();

	}

	void UpgradeBtn ()
	{
		state = 3;
		HideAll(2);
	
		if(stateup == 0)
		{
		UpByDockAirt();
		}
		Game.Instance.ChangeRadioButton(1,  Buttons[ 0 ] , 120);
		Game.Instance.ChangeRadioButton(1,  Buttons[ 1 ] , 120);
		Game.Instance.ChangeRadioButton(0,  Buttons[ 2 ] , 120);
		stateup = 1;
	}



	void UpByDockAirt ()
	{

		GameObject Howltitem = NGUITools.AddChild (GameObjs[ 2 ], CityBuildingUpPrefab);
		Howltitem.GetComponent<BuildingUpItemList>().Init(info, BuildingCreateOrUpgradeState.EUpgrade);
	}

	/// <summary>
	/// index picks the panel to show (0 war, 1 traffic, 2 upgrade), and index1 and index2 become
	/// the other two, so index 1 hides panels 0 and 2. On the war tab the empty label is hidden
	/// again if index is nonzero or the war grid has children. Index 0 shows GameDesc[0], index 1
	/// shows TrafficDesc and GameDesc[1], and index 2 shows neither.
	/// </summary>
	void HideAll (int index = 0)
	{

		Warpic.SetActive(false);
	 if(state != 1)
	{
		 NoHallWarLab.gameObject.SetActive (false);
	}
     else if(state == 1)
	{
		NoHallWarLab.gameObject.SetActive (true);
		if(index != 0 || GameGrid[0].transform.childCount > 0)
		{
	    NoHallWarLab.gameObject.SetActive (false);
		}
	}
		GameObjs[ index ].SetActive (true);
		if(TrafficDesc.gameObject.activeSelf)
		{
			TrafficDesc.gameObject.SetActive(false);
		}
		if(GameDesc[0].gameObject.activeSelf)
		{
			GameDesc[0].gameObject.SetActive(false);
		}
		
		if(GameDesc[1].gameObject.activeSelf)
		{
			GameDesc[1].gameObject.SetActive(false);
		}
		
		int index1 = 0;
		int index2 = 0;
		if (index == 0)
		{
			index1 = 1;
			index2 = 2;
			GameDesc[0].SetActive(true);
			
			
		}
		else if (index == 1)
		{
			index1 = 0;
			index2 = 2;
			if(!TrafficDesc.gameObject.activeSelf)
			{
				TrafficDesc.gameObject.SetActive(true);
			}
			GameDesc[1].SetActive(true);
			
		}
		else 
		{
			index1 = 0;
			index2 = 1;
			
		}
		GameObjs[ index1 ].SetActive (false);
		

		GameObjs[ index2 ].SetActive (false);
	}
	

}
