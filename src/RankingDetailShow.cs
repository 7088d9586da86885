/*
 * Shows the detailed list for one ranking category, reusing row objects from a pool.
 * RankingDetailClick opens the panel and calls Init, which sets the titles and stores the type
 * flag and stat id. InitRankList runs on OnS2CRankingDetailEvt while the panel is enabled and
 * rebuilds from RankingMgr.RankerList. LoadMoreRanker widens the RankingMgr window and rebuilds
 * without a new request. The list only builds when typeFlag is 1 or 2, which Init sets only when a
 * ranker was given.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class RankingDetailShow : MonoBehaviour
{

    public UITable table;
    public GameObject topGameObject;
    public UILabel TopMyLabel;
    public GameObject NoneTips;
    public UILabel RankTitleName;
    public UILabel RankTitleType;

    private int typeId;

    private S2CRankingDetail rankDetail;
    private GameObject singlePrefabPlayer;
    private GameObject singlePrefabAlliance;
    /// <summary>
    /// Only ever increases, so row names keep counting up across rebuilds instead of restarting.
    /// </summary>
    private int index = 0;
    /// <summary>
    /// Stays -1 until Init gets a non-null ranker; while -1, InitRankList adds no rows.
    /// </summary>
    private int typeFlag = -1;

    private List<RankingDetailItemMsg> itemList = new List<RankingDetailItemMsg>();
	/// <summary>
	/// Pool of every row this panel has created; GetFreeItemMsg takes inactive rows from it before
	/// creating new ones.
	/// </summary>
	private List<RankingDetailItemMsg> totalItem = new List<RankingDetailItemMsg>();


    private void Awake()
    {
        singlePrefabPlayer = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankSingleItemPlayer") as GameObject;
        singlePrefabAlliance = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankSingleItemAlliance") as GameObject;
    }

    void OnEnable()
    {
		Game.Instance.OnS2CRankingDetailEvt += InitRankList;
    }

    void OnDisable()
    {
		Game.Instance.OnS2CRankingDetailEvt -= InitRankList;
    }

	/// <summary>
	/// Each call shows 20 more entries, up to 100; the list is rebuilt from the cached detail
	/// without contacting the server.
	/// </summary>
	public void LoadMoreRanker()
	{
		Game.RankingMgr.AddRanksList();
		InitRankList();
	}

    private void InitRankList()
    {
        LittleLoading.Close();
        rankDetail = Game.RankingMgr.rankDetail;
        // Hiding every row first marks it free for GetFreeItemMsg; rows past the new list length
        // stay hidden.
        for (var i = 0; i < table.transform.childCount; i++)
        {
            table.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Missing detail, an empty list or a myRanking of 0 all show text 3403 followed by "
        // 10000+".
        if (rankDetail == null || rankDetail.ranker.Count.Equals(0) ||rankDetail.myRanking.Equals(0))
        {
			TopMyLabel.text = ExlDataMgr.GetText(3403)+" 10000+";
        }
        else
        {
            // Player lists use text 3403 and alliance lists use 3404, each followed by the rank
            // number.
            if (typeFlag == 1)
            {
				TopMyLabel.text = ExlDataMgr.GetText(3403) + " " + rankDetail.myRanking;
                
            }
            else
            {
				TopMyLabel.text = ExlDataMgr.GetText(3404) + " " + rankDetail.myRanking;
            }
        }
        if (rankDetail != null && (typeFlag == 1 || typeFlag == 2))
        {
            for (var i = 0; i < Game.RankingMgr.RankerList.Count; i++)
            {
                // Row i is rank i + 1. If myRanking is 5, the fifth row gets the self highlight;
                // if myRanking is 35 while only 20 rows are loaded, no row is highlighted.
                if (i + 1 == rankDetail.myRanking)
                {
                    if (typeFlag==1)
                    {
                        RankingDetailItemMsg temp = GetFreeItemMsg();
                        temp.gameObject.name = "Item" + index;
                        temp.Init(Game.RankingMgr.RankerList[i], typeFlag, i + 1, typeId, true);
                        itemList.Add(temp);
                        index++;
                    }else
                    {
                        RankingDetailItemMsg temp = GetFreeItemMsg();
                        temp.gameObject.name = "Item" + index;
                        temp.Init(Game.RankingMgr.RankerList[i], typeFlag, i + 1, typeId, true);
                        itemList.Add(temp);
                        index++;
                    }
                    
                }
                else
                {
                    if (typeFlag==1)
                    {
                        RankingDetailItemMsg temp = GetFreeItemMsg();
                        temp.gameObject.name = "Item" + index;
                        temp.Init(Game.RankingMgr.RankerList[i], typeFlag, i + 1, typeId, false);
                        itemList.Add(temp);
                        index++;
                    }
                    else
                    {
                        RankingDetailItemMsg temp = GetFreeItemMsg();
                        temp.gameObject.name = "Item" + index;
                        temp.Init(Game.RankingMgr.RankerList[i], typeFlag, i + 1, typeId, false);
                        itemList.Add(temp);
                        index++;
                    }
                }
            }
        }
        if (table != null)
        {
            table.Reposition();
        }
    }

	private RankingDetailItemMsg GetFreeItemMsg()
	{
		// A new row is instantiated only when every pooled row is already active.
		for (int i = 0; i < totalItem.Count; i++)
		{
			if (totalItem[i] != null && (!totalItem[i].gameObject.activeSelf))
			{
				totalItem[i].gameObject.SetActive(true);
				return totalItem[i];
			}
		}
		
		GameObject addItem = null;
		RankingDetailItemMsg temp = null;
		// The prefab follows typeFlag: 1 uses the player row and 2 the alliance row.
		if (typeFlag == 1)
		{
			 addItem = NGUITools.AddChild(table.gameObject, singlePrefabPlayer);
			addItem.name = "Item" + index;
			if (null != addItem)
			{
				temp = addItem.GetComponent<RankingDetailItemMsg>();
			}
		}else if(typeFlag == 2)
		{
			addItem = NGUITools.AddChild(table.gameObject, singlePrefabAlliance);
			addItem.name = "Item" + index;
			if (null != addItem)
			{
				temp = addItem.GetComponent<RankingDetailItemMsg>();
			}
		}

		totalItem.Add(temp);
		return temp;
	}

	/// <summary>
	/// Here index is the type flag from RankingDetailClick (1 player, 2 alliance), not the row
	/// counter.
	/// </summary>
	public void Init(int index, int typeId, PBRanker hasRank)
	{
		if (null != RankTitleName)
		{
			RankTitleName.text = ExlField_Stats.GetRankTitleName(typeId);
		}

		if (index == 1 )
		{
			if (null != RankTitleType)
			{
				RankTitleType.text = ExlDataMgr.GetText(3410);
			}
		}else if (index == 2)
		{
			if (null != RankTitleType)
			{
				RankTitleType.text = ExlDataMgr.GetText(3411);
			}
		}
		// Without a ranker, typeFlag and typeId are not set, so no rows are built and NoneTips
		// stays visible.
		if (hasRank != null)
		{
			 typeFlag = index;
			this.typeId = typeId;
			NoneTips.SetActive(false);
		}
		else
		{
			NoneTips.SetActive(true);
		}

		// This placeholder stays until InitRankList writes the real ranking.
		TopMyLabel.text = ExlDataMgr.GetText(3403);

		this.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlField_Stats.GetNameByStatsID(typeId));
	}

}
