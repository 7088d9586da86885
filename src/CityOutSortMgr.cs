/*
 * Lays out ship and carrier sprites outside the city from barrack, dock, hospital, march and
 * carrier data. Each subscribed game event, and Start, runs the same refresh: ChangeBuyAndUpFun
 * updates the gold carrier and rebuilds the carrier layout, then InitShip runs for types 1, 2 and
 * 3. For each type, SetXShip first resets a fixed grid of 48 pooled controls to hidden. InitXShip
 * then fills the first N slots with ship ids, highest rank first. Ship counts are scaled down by a
 * ratio read from config entry 78 using the level of the building of type 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityOutSortMgr : MonoBehaviour
{
	public ShipWalkControl BBShipWalkControl;
	public ShipWalkControl CCShipWalkControl;
	public ShipWalkControl DDShipWalkControl;
	public ShipWalkControl CVWalkControl;

	/// <summary>
	/// Containers for spawned ship controls; ClearXShip hides every child of these objects, not
	/// only the pooled ones.
	/// </summary>
	public GameObject BBShipParent;
	public GameObject CCShipParent;
	public GameObject DDShipParent;
	public GameObject CVParent;

	private int curBBShipCount,curCCShipCount,curDDShipCount;
	private int curBBShipId,curCCShipId,curDDShipId;
	/// <summary>
	/// Scratch list overwritten on each GetRealShipCount call with the ship ids of the requested
	/// type.
	/// </summary>
	private List<int> curShipIdList = new List<int>();
	/// <summary>
	/// Ship control pools, filled only on the first SetXShip call; list index equals grid slot i*12
	/// + j*4 + k, which InitXShip relies on when it assigns ids by index.
	/// </summary>
	private List<CityOutControl> cityBBOutShipCotrolList = new List<CityOutControl>();
	private List<CityOutControl> cityCCOutShipCotrolList = new List<CityOutControl>();
	private List<CityOutControl> cityDDOutShipCotrolList = new List<CityOutControl>();
	private List<CityOutControl> cityOutCVCotrolList = new List<CityOutControl>();

	private int cvResId;
	private GameObject planePrefab;
	private bool isBiandui;
	
	private	static CityOutSortMgr _instance;
	
	/// <summary>
	/// Set in Awake, so it refers to the most recently awoken instance.
	/// </summary>
	public static CityOutSortMgr Instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// Loads the shared plane prefab that every ship and carrier control is cloned from, and
	/// subscribes the refresh handlers.
	/// </summary>
	void Awake()
	{
		_instance = this;
		planePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityOutPlane",false,true);

		Singleton<Game>.Instance.S2CWoundEvt += WoundUpdate;
		Singleton<Game>.Instance.OneFormation += FormationUpdate;
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += MarchUpdate;
		Singleton<Game>.Instance.GetPrepareFormation += PrepareFormation;
		Singleton<Game>.Instance.S2CCVBuyAndUpTimeEvt += ChangeBuyAndUpFun;
		Singleton<Game>.Instance.S2CCVBuyAndUpEvt += GetCV;
		Singleton<Game>.Instance.S2CCVInfoUpdateEvent += ChangeBuyAndUpCVFun;
	}

	/// <summary>
	/// Removes the same seven handlers added in Awake, so Game stops calling into a destroyed
	/// object.
	/// </summary>
	void OnDestroy()
	{
		Singleton<Game>.Instance.S2CWoundEvt -= WoundUpdate;
		Singleton<Game>.Instance.OneFormation -= FormationUpdate;
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= MarchUpdate;
		Singleton<Game>.Instance.GetPrepareFormation -= PrepareFormation;
		Singleton<Game>.Instance.S2CCVBuyAndUpTimeEvt -= ChangeBuyAndUpFun;
		Singleton<Game>.Instance.S2CCVBuyAndUpEvt -= GetCV;
		Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= ChangeBuyAndUpCVFun;
	}

	/// <summary>
	/// Handles a carrier purchase or upgrade result. A null message is treated as carrier id 0. The
	/// loading overlay closes before any check, so it closes even when the method returns early.
	/// </summary>
	private void GetCV(net_pb.S2CAirCraftCarrier info)
	{
		int cvid = 0;
		LittleLoading.Close();
		if(info != null)
		{
			cvid = info.infoId;
		}

		// Carriers whose buy way is 1 or 2 return here without a popup and without a refresh.
		if(!CheckIsBuyCv(cvid))
		{
			return;
		}


		ExlRow oneCV = ExlDataMgr.CVData.GetRowById(cvid);
		if(oneCV != null)
		{
			WorldUIMain.Instance.CloseAllUIPanel();
			WorldUIMain.Instance.CloseAllWindows();
			//win box
			GameObject boxItemWindow = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel");
			// The success panel is parented under the city center UI after all other panels and
			// windows are closed.
			GameObject one = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI,boxItemWindow);
			one.GetComponent<CVGetSuccessUI>().Init(oneCV);


			Singleton<MessageTotalMgr>.Instance.PushMessage(222,false,oneCV.GetRowField(ExlField_CVData.CVImageID));

		}

		// Refreshes the gold carrier and carrier layout, even when the carrier row was not found.
		ChangeBuyAndUpFun();
	}

	/// <summary>
	/// Returns true for any buy way other than 1 or 2, including ids with no table row.
	/// </summary>
	private bool CheckIsBuyCv(int CVid)
	{
		bool res = false;
		int buyWay = ExlField_CVData.GetCvBuyWay(CVid);
		if(buyWay != 1 && buyWay != 2)
		{
			res = true;
		}

		return res;
	}

	/// <summary>
	/// Each of these event handlers runs the full refresh: carriers first, then ship types 1 to 3.
	/// </summary>
	private void MarchUpdate(net_pb.PBMarchInfo info)
	{
		ChangeBuyAndUpFun();
		InitShip( 1 );
		InitShip( 2 );
		InitShip( 3 );
	}

	private void PrepareFormation()
	{
		ChangeBuyAndUpFun();
		InitShip( 1 );
		InitShip( 2 );
		InitShip( 3 );
	}
	
	private void FormationUpdate(net_pb.S2CWarShipFormation info)
	{
		ChangeBuyAndUpFun();
		InitShip( 1 );
		InitShip( 2 );
		InitShip( 3 );
	}
	
	private void WoundUpdate()
	{
		ChangeBuyAndUpFun();
		InitShip( 1 );
		InitShip( 2 );
		InitShip( 3 );
		ChangeBuyAndUpFun();
	}

	/// <summary>
	/// Make the first SetXShip call after Start add its 48 controls to the pool; they are cleared
	/// after that call.
	/// </summary>
	private bool bbIsFirst = true;
	private bool ccIsFirst = true;
	private bool ddIsFirst = true;
	void Start()
	{
		bbIsFirst = true;
		ccIsFirst = true;
		ddIsFirst = true;
		ChangeBuyAndUpFun();
		InitShip( 1 );
		InitShip( 2 );
		InitShip( 3 );
	}
	
	public void FinishMake(int type,int id)
	{
	}

	/// <summary>
	/// Grid geometry used by SetXShip: line delays shift each group of 12 slots, row delays each
	/// column of 4, and offsets each ship within a column.
	/// </summary>
	public float InitBB_X = 70f;
	public float InitBB_Y = -65f;
	public float InitCC_X = 125f;
	public float InitCC_Y = -105f;
	public float InitDD_X = 205f;
	public float InitDD_Y = -142f;
	public float OffetX  = 10f;
	public float OffetY = 5f;
	public float RowDelayX = 15f;
	public float RowDelayY = 10f;
	public float LineDelayX = 15f;
	public float LineDelayY = 10f;
	/// <summary>
	/// SetXShip must run before InitXShip: it hides all 48 slots and clears their ids, so only the
	/// slots InitXShip fills stay visible. Types other than 1 to 3 still compute a count but change
	/// nothing.
	/// </summary>
	public  void InitShip( int shipType)
	{
		int count = GetRealShipCount(shipType);
		if(shipType == 1)
		{
			SetBBShip();
			InitBBShip(count);
		}
		else if(shipType == 2)
		{
			SetCCShip();
			InitCCShip(count);
		}
		else if(shipType == 3)
		{
			SetDDShip();
			InitDDShip(count);
		}
	}

	List<int> tempBBIdList = new List<int>();
	List<int> tempCCIdList = new List<int>();
	List<int> tempDDIdList = new List<int>();
	/// <summary>
	/// Builds one id per visible ship. The rank counts come from GetRankShipByType, and the total
	/// num comes from GetRealShipCount.
	/// </summary>
	private void InitBBShip(int num)
	{
		int blocks = 0; //块
		int column = 0; //列
		int count = 0;
		if(tempBBIdList != null && tempBBIdList.Count > 0)
		{
			tempBBIdList.Clear();
		}
		int shipLv5Num = GetRankShipByType(1,5);
		int shipLv4Num = GetRankShipByType(1,4);
		int shipLv3Num = GetRankShipByType(1,3);
		int shipLv2Num = GetRankShipByType(1,2);
		int shipLv1Num = GetRankShipByType(1,1);

		// Splits num into blocks of 12 and columns of 4; the loops together run exactly num times
		// for num >= 0. For num = 17: blocks = 2, block 0 gives 3 columns of 4, block 1 gives 2
		// columns of 4 and 1.
		blocks = num / 12 + (num % 12 == 0 ? 0 : 1);
		for(int i = 0; i < blocks; i++)
		{
			if(i == blocks - 1)    //最后一块
			{
				column = (num - 12 * i) / 4 + ((num - 12 * i) % 4 == 0 ? 0 : 1);
			}
			else
			{
				column = 3;
			}
			for(int j = 0;j < column;j++)
			{
				if(i == blocks - 1  && j == column - 1) //最后一列
				{
					if((num - 12 * i) % 4 != 0)
					{
						count = (num - 12 * i) % 4;
					}
					else
					{
						count = 4;
					}
				}
				else
				{
					count = 4;
				}
				for(int k = 0;k < count;k++)
				{
					// Each iteration takes one ship of the highest rank still left. When every
					// rank is used up, nothing is added, so the list can be shorter than num
					// because per-rank counts are divided by the ratio separately.
					if(shipLv5Num > 0)
					{
						curBBShipId = ExlField_Ship.GetIdByTypeRank(1,5);
						shipLv5Num--;
						tempBBIdList.Add(curBBShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num > 0)
					{
						curBBShipId = ExlField_Ship.GetIdByTypeRank(1,4);
						shipLv4Num--;
						tempBBIdList.Add(curBBShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num <= 0 && shipLv3Num > 0)
					{
						curBBShipId = ExlField_Ship.GetIdByTypeRank(1,3);
						shipLv3Num--;
						tempBBIdList.Add(curBBShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num <= 0 && shipLv3Num <= 0 && shipLv2Num > 0)
					{
						curBBShipId = ExlField_Ship.GetIdByTypeRank(1,2);
						shipLv2Num--;
						tempBBIdList.Add(curBBShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num <= 0 && shipLv3Num <= 0 && shipLv2Num <= 0 && shipLv1Num > 0)
					{
						curBBShipId = ExlField_Ship.GetIdByTypeRank(1,1);
						shipLv1Num--;
						tempBBIdList.Add(curBBShipId);
					}
					curBBShipId = 0;
				}
			}
		}
		// Shows the first ids in grid order; ids beyond the pool size of 48 get no control.
		for(int l = 0;l < tempBBIdList.Count; l++)
		{
			if(l < cityBBOutShipCotrolList.Count && cityBBOutShipCotrolList[l] != null)
			{
				cityBBOutShipCotrolList[l].SetResActive(true);
				cityBBOutShipCotrolList[l].SetRes(2,tempBBIdList[l]);

			}
		}
	}
	
	/// <summary>
	/// Same layout and rank order as InitBBShip, for ship type 2.
	/// </summary>
	private void InitCCShip(int num)
	{
		int blocks = 0; //块
		int column = 0; //列
		int count = 0;
		if(tempCCIdList != null && tempCCIdList.Count > 0)
		{
			tempCCIdList.Clear();
		}
		int shipLv5Num = GetRankShipByType(2,5);
		int shipLv4Num = GetRankShipByType(2,4);
		int shipLv3Num = GetRankShipByType(2,3);
		int shipLv2Num = GetRankShipByType(2,2);
		int shipLv1Num = GetRankShipByType(2,1);
		
		blocks = num / 12 + (num % 12 == 0 ? 0 : 1);
		for(int i = 0; i < blocks; i++)
		{
			if(i == blocks - 1)    //最后一块
			{
				column = (num - 12 * i) / 4 + ((num - 12 * i) % 4 == 0 ? 0 : 1);
			}
			else
			{
				column = 3;
			}
			for(int j = 0;j < column;j++)
			{
				if(i == blocks - 1  && j == column - 1) //最后一列
				{
					if((num - 12 * i) % 4 != 0)
					{
						count = (num - 12 * i) % 4;
					}
					else
					{
						count = 4;
					}
				}
				else
				{
					count = 4;
				}
				for(int k = 0;k < count;k++)
				{
					if(shipLv5Num > 0)
					{
						curCCShipId = ExlField_Ship.GetIdByTypeRank(2,5);
						shipLv5Num--;
						tempCCIdList.Add(curCCShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num > 0)
					{
						curCCShipId = ExlField_Ship.GetIdByTypeRank(2,4);
						shipLv4Num--;
						tempCCIdList.Add(curCCShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num <= 0 && shipLv3Num > 0)
					{
						curCCShipId = ExlField_Ship.GetIdByTypeRank(2,3);
						shipLv3Num--;
						tempCCIdList.Add(curCCShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num <= 0 && shipLv3Num <= 0 && shipLv2Num > 0)
					{
						curCCShipId = ExlField_Ship.GetIdByTypeRank(2,2);
						shipLv2Num--;
						tempCCIdList.Add(curCCShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num <= 0 && shipLv3Num <= 0 && shipLv2Num <= 0 && shipLv1Num > 0)
					{
						curCCShipId = ExlField_Ship.GetIdByTypeRank(2,1);
						shipLv1Num--;
						tempCCIdList.Add(curCCShipId);
					}
					curCCShipId = 0;
				}
			}
		}
		for(int l = 0;l < tempCCIdList.Count; l++)
		{
			if(l < cityCCOutShipCotrolList.Count && cityCCOutShipCotrolList[l] != null)
			{
				cityCCOutShipCotrolList[l].SetResActive(true);
				cityCCOutShipCotrolList[l].SetRes(2,tempCCIdList[l]);
				
			}
		}
	}

	/// <summary>
	/// Same layout and rank order as InitBBShip, for ship type 3.
	/// </summary>
	private void InitDDShip(int num)
	{
		int blocks = 0; //块
		int column = 0; //列
		int count = 0;
		if(tempDDIdList != null && tempDDIdList.Count > 0)
		{
			tempDDIdList.Clear();
		}
		int shipLv5Num = GetRankShipByType(3,5);
		int shipLv4Num = GetRankShipByType(3,4);
		int shipLv3Num = GetRankShipByType(3,3);
		int shipLv2Num = GetRankShipByType(3,2);
		int shipLv1Num = GetRankShipByType(3,1);

		blocks = num / 12 + (num % 12 == 0 ? 0 : 1);
		for(int i = 0; i < blocks; i++)
		{
			if(i == blocks - 1)    //最后一块
			{
				column = (num - 12 * i) / 4 + ((num - 12 * i) % 4 == 0 ? 0 : 1);
			}
			else
			{
				column = 3;
			}
			for(int j = 0;j < column;j++)
			{
				if(i == blocks - 1  && j == column - 1) //最后一列
				{
					if((num - 12 * i) % 4 != 0)
					{
						count = (num - 12 * i) % 4;
					}
					else
					{
						count = 4;
					}
				}
				else
				{
					count = 4;
				}
				for(int k = 0;k < count;k++)
				{
					if(shipLv5Num > 0)
					{
						curDDShipId = ExlField_Ship.GetIdByTypeRank(3,5);
						shipLv5Num--;
						tempDDIdList.Add(curDDShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num > 0)
					{
						curDDShipId = ExlField_Ship.GetIdByTypeRank(3,4);
						shipLv4Num--;
						tempDDIdList.Add(curDDShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num <= 0 && shipLv3Num > 0)
					{
						curDDShipId = ExlField_Ship.GetIdByTypeRank(3,3);
						shipLv3Num--;
						tempDDIdList.Add(curDDShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num <= 0 && shipLv3Num <= 0 && shipLv2Num > 0)
					{
						curDDShipId = ExlField_Ship.GetIdByTypeRank(3,2);
						shipLv2Num--;
						tempDDIdList.Add(curDDShipId);
					}
					else if(shipLv5Num <= 0 && shipLv4Num <= 0 && shipLv3Num <= 0 && shipLv2Num <= 0 && shipLv1Num > 0)
					{
						curDDShipId = ExlField_Ship.GetIdByTypeRank(3,1);
						shipLv1Num--;
						tempDDIdList.Add(curDDShipId);
					}
					curDDShipId = 0;
				}
			}
		}
		for(int l = 0;l < tempDDIdList.Count; l++)
		{
			if(l < cityDDOutShipCotrolList.Count && cityDDOutShipCotrolList[l] != null)
			{
				cityDDOutShipCotrolList[l].SetResActive(true);
				cityDDOutShipCotrolList[l].SetRes(2,tempDDIdList[l]);
				
			}
		}
	}

	public void InitCV()
	{
		SetCV();
	}


	/// <summary>
	/// Sorted infoIds of carriers whose formationId is 0, rebuilt on each SetCV.
	/// </summary>
	List<int> CV_xian_id = new List<int>();
	public float InitCV_X = 175f;
	public float InitCV_Y = -10f;
	public float CV_OffsetX = 15f;
	public float CV_OffsetY = 10f;
	public float CV_LineDelayX = 40f;
	public float CV_LineDelayY = 20f;


	/// <summary>
	/// Single cached gold carrier control; it is created once by SetGoldCv and reused afterwards.
	/// </summary>
	private CityOutControl GoldCV;

	/// <summary>
	/// Fetches the control through GetFreeCVControl(false), so it is kept out of the carrier pool
	/// and ClearCV never hides it. It is placed at a fixed position.
	/// </summary>
	private void SetGoldCv(int CvId = 0, ExlRow BuyLine = null)
	{
		if(GoldCV == null)
		{
			GoldCV = GetFreeCVControl(false);
		}
		if(GoldCV == null)
		{
			return;
		}
		GoldCV.name = "GoldCVPrant";
		GoldCV.transform.localPosition = new Vector3( 237, 32.5f, 0);
		GoldCV.SetRes(1,CvId);
		GoldCV.SetGoldCV(true);
	}

	#region shipStaff

	/// <summary>
	/// Total for a ship type: barrack counts for the hard-coded ids, plus prepared and formation
	/// counts for each table id of the type. The first matching wounded entry and the marching
	/// count are subtracted, and the result is divided by GetNumRatio.
	/// </summary>
	private int GetRealShipCount(int shipType)
	{
		int count = 0; //现有总兵数
		foreach(net_pb.S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
		{
			if(shipType == 1)
			{
				// Type 1 sums barrack ids 1, 4, 7, 10 and 13; types 2 and 3 use the same step of 3
				// starting at 2 and 3.
				if(info.id == 1 || info.id == 4 || info.id == 7 || info.id == 10 || info.id == 13)
				{
					count = count + info.count;
				}
			}
			else if(shipType == 2)
			{
				if(info.id == 2 || info.id == 5 || info.id == 8 || info.id == 11 || info.id == 14)
				{
					count = count + info.count;
				}
			}
			else if(shipType == 3)
			{
				if(info.id == 3 || info.id == 6 || info.id == 9 || info.id == 12 || info.id == 15)
				{
					count = count + info.count;
				}
			}
		}
		curShipIdList = ExlField_Ship.GetIdByType(shipType);
		for(int i = 0;i < curShipIdList.Count;i++)
		{
			count = count + Game.DockMgr.GetAllPrepare(curShipIdList[i]);
			count = count + Game.DockMgr.GetAllWarShipFormationByID(curShipIdList[i]);
			foreach(net_pb.S2CTroopInfo info in Game.HospitalMgr.WoundTroopInfo)
			{
				if(info.id == curShipIdList[i])
				{
					count = count - info.count;
					// Only the first wounded entry per id is subtracted, unlike GetRankShipByType,
					// which subtracts every matching entry.
					break;
				}
			}
			count = count - Game.MyMarchListMgr.GetMarchShipNumById(curShipIdList[i]);
		}
		// Integer division rounds down; for example, 29 ships with a ratio of 10 show 2.
		count = count / GetNumRatio();

		return count;
	}

	/// <summary>
	/// Count for a single type and rank. The barrack count is taken from the last matching entry,
	/// not summed. Formation and prepared ships are added, marching and all wounded entries are
	/// subtracted, and the result is divided by the ratio.
	/// </summary>
	private int GetRankShipByType(int shipType, int rank)
	{
		int count = 0;
		int id = ExlField_Ship.GetIdByTypeRank(shipType,rank);
		foreach(net_pb.S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
		{
			if(info.id == id)
			{
				count = info.count;
			}
		}
		count = count + Game.DockMgr.GetAllPrepare(id);
		count = count + Game.DockMgr.GetAllWarShipFormationByID(id);
		count = count - Game.MyMarchListMgr.GetMarchShipNumById(id);
		foreach(net_pb.S2CTroopInfo info in Game.HospitalMgr.WoundTroopInfo)
		{
			if(info.id == id)
			{
				count = count - info.count;
			}
		}
		count = count / GetNumRatio();
		return count;
	}

	/// <summary>
	/// Reads the level of the building with type 1 (the last match wins) and uses it as a 1-based
	/// index into config entry 78. For example, level 3 reads the third value.
	/// </summary>
	int GetNumRatio()
    {
		int level = 0;
		int ratio = 0;
		foreach(net_pb.S2CBuildingInfo info in Game.CityMgr.MainCityInfo.building_info)
		{
			if(info.type == 1)
			{
				level = info.level;
			}
		}
		string[] str = ExlField_GameConfig.GetArg1(78).Split(',');
		// The lookup happens only when the list has exactly 21 values; otherwise the ratio stays
		// 0.
		if(str.Length == 21)
		{
			ratio = int.Parse(str[level - 1]);
		}
		return ratio;
    }
	#endregion
	/// <summary>
	/// Hides every child and restarts the naming counter, so GetFreeBBShipControl hands out pooled
	/// controls from the start of the list again.
	/// </summary>
	private void ClearBBShip()
	{
		for(int i = 0;i < BBShipParent.transform.childCount;i++)
		{
			BBShipParent.transform.GetChild(i).gameObject.SetActive(false);
		}
		indexBB = 0;
	}
	
	private void ClearCCShip()
	{
		for(int i = 0;i < CCShipParent.transform.childCount;i++)
		{
			CCShipParent.transform.GetChild(i).gameObject.SetActive(false);
		}
		indexCC = 0;
	}
	
	private void ClearDDShip()
	{
		for(int i = 0;i < DDShipParent.transform.childCount;i++)
		{
			DDShipParent.transform.GetChild(i).gameObject.SetActive(false);
		}
		indexDD = 0;
	}

	/// <summary>
	/// Hides only pooled carrier controls; the gold carrier is not in this list.
	/// </summary>
	private void ClearCV()
	{
		for(int i = 0;i < cityOutCVCotrolList.Count;i++)
		{
			cityOutCVCotrolList[i].gameObject.SetActive(false);
		}
		index2 = 0;
	}

	private int indexBB = 0;
	private int indexCC = 0;
	private int indexDD = 0;
	/// <summary>
	/// Positions 4 groups × 3 columns × 4 ships. Because ClearBBShip hid everything, each
	/// GetFreeBBShipControl call returns the next pooled control in order, so slot order stays
	/// stable across calls.
	/// </summary>
	public void SetBBShip()
	{
		ClearBBShip();
		for(int i = 0;i < 4;i++)
		{
			for(int j = 0;j < 3;j++)
			{
				for(int k = 0;k < 4;k++)
				{
					CityOutControl bbCityControl = GetFreeBBShipControl();
					bbCityControl.name = "out" + indexBB;
					// With the defaults, i=1, j=2, k=3 gives x = 70 - 15 + 30 - 30 = 55 and y =
					// -65 - 10 - 20 - 15 = -110.
					bbCityControl.transform.localPosition = new Vector3(InitBB_X - LineDelayX * i + RowDelayX * j - k * OffetX, InitBB_Y - LineDelayY * i - RowDelayY * j - k * OffetY, 0);
					bbCityControl.SetRes(2, 0);
					bbCityControl.SetResActive(false);
					// Pooling only on the first pass keeps the list at 48 entries; later passes
					// reuse those controls.
					if(bbIsFirst)
					{
						cityBBOutShipCotrolList.Add(bbCityControl);
					}
					indexBB++;
				}
			}
		}
		bbIsFirst = false;
	}

	/// <summary>
	/// Same grid as SetBBShip, starting at the CC origin.
	/// </summary>
	public void SetCCShip()
	{
		ClearCCShip();
		for(int i = 0;i < 4;i++)
		{
			for(int j = 0;j < 3;j++)
			{
				for(int k = 0;k < 4;k++)
				{
					CityOutControl ccCityControl = GetFreeCCShipControl();
					ccCityControl.name = "out" + indexCC;
					ccCityControl.transform.localPosition = new Vector3(InitCC_X - LineDelayX * i + RowDelayX * j - k * OffetX, InitCC_Y - LineDelayY * i - RowDelayY * j - k * OffetY, 0);
					ccCityControl.SetRes(2, 0);
					ccCityControl.SetResActive(false);
					if(ccIsFirst)
					{
						cityCCOutShipCotrolList.Add(ccCityControl);
					}
					indexCC++;
				}
			}
		}
		ccIsFirst = false;
	}

	/// <summary>
	/// Same grid as SetBBShip, starting at the DD origin.
	/// </summary>
	public void SetDDShip()
	{
		ClearDDShip();
		for(int i = 0;i < 4;i++)
		{
			for(int j = 0;j < 3;j++)
			{
				for(int k = 0;k < 4;k++)
				{
					CityOutControl ddCityControl = GetFreeDDShipControl();
					ddCityControl.name = "out" + indexDD;
					ddCityControl.transform.localPosition = new Vector3(InitDD_X - LineDelayX * i + RowDelayX * j - k * OffetX, InitDD_Y - LineDelayY * i - RowDelayY * j - k * OffetY, 0);
					ddCityControl.SetRes(2, 0);
					ddCityControl.SetResActive(false);
					if(ddIsFirst)
					{
						cityDDOutShipCotrolList.Add(ddCityControl);
					}
					indexDD++;
				}
			}
		}
		ddIsFirst = false;
	}

	private int tempIndex;
	private int index2;
	private int cvIndex;
	private CityOutControl goldCV;
	/// <summary>
	/// Places carriers in two groups. Carriers assigned to the first 5 formation slots form a
	/// diagonal, and up to 10 unassigned carriers fill two rows of 5 behind it.
	/// </summary>
	public void SetCV()
	{
		ClearCV();
		CV_xian_id.Clear();

		for(int h = 0;h < cityOutCVCotrolList.Count; h++)
		{
			cityOutCVCotrolList[h].gameObject.SetActive(false);
		}

		for(int i = 0; i < 5; i++)
		{
			// A slot is skipped when the formation list is shorter than i or its airCraft value is
			// negative.
			if(Game.DockMgr.WarShipFormation != null && Game.DockMgr.WarShipFormation.Count > 0 && Game.DockMgr.WarShipFormation.Count > i)
			{
				if(Game.DockMgr.WarShipFormation[i].airCraft < 0)
				{
					continue;
				}
				cvResId = Game.DockMgr.WarShipFormation[i].airCraft;
				for(int j = 0;j < Game.CVMgr.CVInfoList.Count;j++)
				{
					if(Game.CVMgr.CVInfoList[j].produceId == cvResId)
					{
						// The first carrier whose produceId matches decides the slot; a state of 3
						// or more leaves the slot empty.
						if(Game.CVMgr.CVInfoList[j].state >= 3)
						{
							break;
						}
						cvIndex = Game.CVMgr.CVInfoList[j].infoId;
						CityOutControl cvOutCityControl = GetFreeCVControl();
						cvOutCityControl.name = "out_B" + index2;
						cvOutCityControl.transform.localPosition = new Vector3(InitCV_X + CV_OffsetX * i, InitCV_Y + CV_OffsetY * i ,0);
						cvOutCityControl.SetRes(1, cvIndex);
						cvOutCityControl.SetResActive(true);
						SetGoldUpGrade(cvIndex, cvOutCityControl);
						
						index2++;
						break;
					}
				}
			}
		}
		// Duplicate infoIds are dropped, and sorting fixes the display order between refreshes.
		for(int i = 0;i < Game.CVMgr.CVInfoList.Count;i++)
		{
			if(Game.CVMgr.CVInfoList[i].formationId == 0 && !CV_xian_id.Contains(Game.CVMgr.CVInfoList[i].infoId))
			{
				int cvId = Game.CVMgr.CVInfoList[i].infoId;
				CV_xian_id.Add(cvId);
			}
		}
		CV_xian_id.Sort();
		int tempIndex = 0;
		// j starts at 1, so the idle rows sit one and two line delays away from the formation
		// diagonal. Carriers after the tenth are not shown.
		for(int j = 1; j < 3;j++)
		{
			for(int i = 0; i < 5; i++)
			{
				if(CV_xian_id.Count > tempIndex)
				{
					int cv_id = CV_xian_id[tempIndex];
					tempIndex++;
					CityOutControl cvOutCityControl = GetFreeCVControl();
					cvOutCityControl.name = "out_X" + index2;
					// With the defaults, j=1, i=0 gives (215, -30), and j=2, i=4 gives (315, -10).
					cvOutCityControl.transform.localPosition = new Vector3(InitCV_X + CV_LineDelayX * j + CV_OffsetX * i, InitCV_Y - CV_LineDelayY * j + CV_OffsetY * i ,0);
					cvOutCityControl.SetRes(1, cv_id);
					cvOutCityControl.SetResActive(true);
					SetGoldUpGrade(cv_id, cvOutCityControl);
					index2++;
				}
			}
		}
	}


	/// <summary>
	/// Returns the first inactive pooled control and activates it. If none is free, it clones the
	/// prefab under BBShipParent without adding the clone to the pool; SetBBShip adds it on the
	/// first pass.
	/// </summary>
	private CityOutControl GetFreeBBShipControl()
	{
		foreach (CityOutControl con in cityBBOutShipCotrolList)
		{
			if (null != con && !con.gameObject.activeSelf)
			{
				con.gameObject.SetActive(true);
				return con;
			}
		}
		GameObject con1 = NGUITools.AddChild(BBShipParent, planePrefab);
		CityOutControl con2 = con1.GetComponent<CityOutControl>();
		return con2;
	}

	private CityOutControl GetFreeCCShipControl()
	{
		foreach (CityOutControl con in cityCCOutShipCotrolList)
		{
			if (null != con && !con.gameObject.activeSelf)
			{
				con.gameObject.SetActive(true);
				return con;
			}
		}
		GameObject con1 = NGUITools.AddChild(CCShipParent, planePrefab);
		CityOutControl con2 = con1.GetComponent<CityOutControl>();
		return con2;
	}

	private CityOutControl GetFreeDDShipControl()
	{
		foreach (CityOutControl con in cityDDOutShipCotrolList)
		{
			if (null != con && !con.gameObject.activeSelf)
			{
				con.gameObject.SetActive(true);
				return con;
			}
		}
		GameObject con1 = NGUITools.AddChild(DDShipParent, planePrefab);
		CityOutControl con2 = con1.GetComponent<CityOutControl>();
		return con2;
	}

	/// <summary>
	/// With isAdd true, it reuses an inactive pooled carrier control or creates one and adds it to
	/// the pool.
	/// </summary>
	private CityOutControl GetFreeCVControl(bool isAdd = true)
	{
		// With isAdd false, the returned control is never added to the pool, so SetCV's pool and
		// ClearCV leave it alone.
		if(!isAdd)
		{
			if(goldCV == null)
			{
				GameObject con1 = NGUITools.AddChild(CVParent, planePrefab);
				CityOutControl con2 = con1.GetComponent<CityOutControl>();
				return con2;
			}
			else
			{
				return goldCV;
			}
		}
		foreach (CityOutControl con in cityOutCVCotrolList)
		{
			if (null != con && !con.gameObject.activeSelf)
			{
				con.gameObject.SetActive(true);
				return con;
			}
		}
		GameObject newCon = NGUITools.AddChild(CVParent, planePrefab);
		CityOutControl newCcon = newCon.GetComponent<CityOutControl>();
		cityOutCVCotrolList.Add(newCcon);
		return newCcon;
	}

	/// <summary>
	/// Refreshes only for carriers with buy way 3 or 4; ignores null messages.
	/// </summary>
	private void ChangeBuyAndUpCVFun(net_pb.S2CAirCraftCarrier info)
	{
		if(info != null)
		{
			int buyWay = ExlField_CVData.GetCvBuyWay(info.infoId);
			if(buyWay == 3 || buyWay == 4)
			{
				ChangeBuyAndUpFun();
			}
		}
	}

	/// <summary>
	/// When GoldBuyTime is negative, shows the gold carrier; otherwise hides it. It then always
	/// rebuilds the carrier layout.
	/// </summary>
	private void ChangeBuyAndUpFun()
	{
		if(Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime < 0)
		{
			int goldCv = ExlDataMgr.CVData.GetRowCount();
			
			for(int i = 0; i < goldCv; i++)
			{
				ExlRow oneRow = ExlDataMgr.CVData.GetRowByIndex(i);
				if(oneRow == null)
				{
					continue;
				}
				int buyWay = (int)oneRow.GetRowField(ExlField_CVData.BuyWay);
				if(buyWay != 3)
				{
					continue;
				}
				int id = (int)oneRow.GetRowField(ExlField_CVData.CVImageID);
				// Every row with buy way 3 reuses the same GoldCV control, so the last such row in
				// table order decides which image is shown.
				SetGoldCv(id,oneRow);
			}
			
		}
		else
		{
			if(GoldCV != null && GoldCV.gameObject.activeSelf)
			{
				GoldCV.gameObject.SetActive(false);
			}
		}
		SetCV();
	}

	/// <summary>
	/// Marks the control as gold while GoldUpGradeTime is negative and clears the mark otherwise;
	/// cvId is not used.
	/// </summary>
	private void SetGoldUpGrade(int cvId, CityOutControl cityContrl)
	{
		if(Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime >= 0)
		{
			cityContrl.SetGoldCV(false);
		}
		else
		{
			cityContrl.SetGoldCV(true);
		}
	}
}
