/*
 * Stores ranking data received from the server. The overview entries go in dictionaries keyed by
 * data type, and the local player's positions go in userRanking. The last detailed ranking is kept
 * together with a visible window over it. Each Init* method merges its list into the stored data,
 * and most then raise a Game notification. InitRankingDetail resets the window to 20 entries, and
 * each AddRanksList call widens it by 20, up to 100.
 */
using System.Collections.Generic;
using net_pb;

public class RankingMgr
{
    public Dictionary<int, PBRanker> userDict = new Dictionary<int, PBRanker>();
    public Dictionary<int, PBRanker> allianceDict = new Dictionary<int, PBRanker>();
    public Dictionary<int, int> userRanking = new Dictionary<int, int>();
	public S2CRankingDetail rankDetail;

	private List<PBRanker> rankerList = new List<PBRanker>();

	public List<PBRanker> RankerList
	{
		get { return rankerList; }
		set {rankerList = value;}
	}

	private int _listIndex = 0;

    public void InitUserRank(List<S2CRanking> list)
    {
        foreach (var ran in list)
        {
            if (userDict.ContainsKey(ran.dataType))
            {
                // Later entries for a data type overwrite earlier ones. Types missing from a new
                // list keep their old values, because the dictionary is never cleared.
                userDict[ran.dataType] = ran.ranker;
            }
            else
            {
                userDict.Add(ran.dataType, ran.ranker);
            }
        }

        Game.OnS2CRankings();
    }

    public void InitAllianceRank(List<S2CRanking> list)
    {
        foreach (var ran in list)
        {
            if (allianceDict.ContainsKey(ran.dataType))
            {
                allianceDict[ran.dataType] = ran.ranker;
            }
            else
            {
                allianceDict.Add(ran.dataType, ran.ranker);
            }
        }
    }

	public void InitRankingDetail(S2CRankingDetail ranker)
	{
		rankDetail = ranker;
		// Resetting to 0 makes the following AddRanksList fill the first window of 20 entries.
		_listIndex = 0;
		AddRanksList();
		Game.OnS2CRankingDetail();
	}

	public void AddRanksList()
	{
		// The whole prefix is rebuilt each time rather than appended. This method reads
		// rankDetail.ranker, so rankDetail must already be set.
		if (null != RankerList && RankerList.Count > 0) RankerList.Clear();
		List<PBRanker> tempRanker = new List<PBRanker>();
		// The window counter stops at 5, so calls after the fifth keep showing 100 entries.
		if (_listIndex < 5) 
		{
			_listIndex++;
		}
		if (_listIndex == 1)
		{
			// Window n keeps entries with k <= 20n - 1: the first call keeps 20, the second 40,
			// and so on. A shorter server list is taken whole.
			for (int k = 0; k < rankDetail.ranker.Count; k++)
			{
				if (k <= 19)
				{
					tempRanker.Add(rankDetail.ranker[k]);
				}
			}
		}else if (_listIndex == 2)
		{
			for (int k = 0; k < rankDetail.ranker.Count; k++)
			{
				if (k <= 39)
				{
					tempRanker.Add(rankDetail.ranker[k]);
				}
			}
		}else if (_listIndex == 3)
		{
			for (int k = 0; k < rankDetail.ranker.Count; k++)
			{
				if (k <= 59)
				{
					tempRanker.Add(rankDetail.ranker[k]);
				}
			}
		}else if (_listIndex == 4)
		{
			for (int k = 0; k < rankDetail.ranker.Count; k++)
			{
				if (k <= 79)
				{
					tempRanker.Add(rankDetail.ranker[k]);
				}
			}
		}else if (_listIndex == 5)
		{
			for (int k = 0; k < rankDetail.ranker.Count; k++)
			{
				if (k <= 99)
				{
					tempRanker.Add(rankDetail.ranker[k]);
				}
			}
		}
		RankerList.AddRange(tempRanker);
	}

	public void InitUserRanking(List<PBIntKeyValue> list)
	{
		foreach (var item in list)
		{
			if (userRanking.ContainsKey(item.key))
			{
				userRanking[item.key] = item.value;
			}
			else
			{
				userRanking.Add(item.key, item.value);
			}
		}
		Game.OnS2CUserRanking();
	}
}
