/*
 * Shows one ranking category in the overview list, in player mode (type 1) or alliance mode (any
 * other type). Init fills the name, leader and value labels. When no ranker is given, it shows a
 * placeholder text, "0" and a grey icon. A click requests details only when a ranker exists, then
 * always opens the detail panel and passes it the type, stat id and ranker.
 */
using UnityEngine;
using net_pb;

public class RankingDetailClick : MonoBehaviour {

	public UILabel typeName;
	public UILabel allianceName;
	public UILabel propertyNum;

	public UITexture PlayerIcon;
	public UITexture AllianceIcon;

	/// <summary>
	/// Sent in the detail request and passed to RankingDetailShow.Init as its type flag.
	/// </summary>
	private int typeFlag;
	private int typeId;
	PBRanker rank;
	
	public void Init(int id ,PBRanker ranker,int type)
	{
		typeId = id;
		rank = ranker;
		typeFlag = type;
		typeName.text = ExlField_Stats.GetNameByStatsID(id);
		if (ranker==null)
		{
			allianceName.text = ExlDataMgr.GetText(216);
			propertyNum.text = "0";
			if (type==1)
			{
				PlayerIcon.gameObject.SetActive(true);
				AllianceIcon.gameObject.SetActive(false);
				PlayerIcon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/HeadImage-hui");
			}else
			{
				PlayerIcon.gameObject.SetActive(false);
				AllianceIcon.gameObject.SetActive(true);
				AllianceIcon.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/AllianceSymbol-hui");
			}
		}else
		{
			if (type == 1)
			{
				// A non-empty tag is wrapped in parentheses before the name: tag "ABC" and name
				// "Bob" give "(ABC)Bob"; an empty tag gives only "Bob".
				allianceName.text = (!string.IsNullOrEmpty(ranker.aliance_tag) ? ("(" + ranker.aliance_tag + ")") : string.Empty) + ranker.role_name;
				propertyNum.text = GameCoinUtil.ToQianFenHaoString((long)ranker.value);
				PlayerIcon.gameObject.SetActive(true);
				AllianceIcon.gameObject.SetActive(false);
				PlayerIcon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + ranker.avatar);
			}
			else
			{
				allianceName.text = (!string.IsNullOrEmpty(ranker.aliance_tag) ? ("(" + ranker.aliance_tag + ")") : string.Empty) + ranker.aliance_name;
				// Stat 31 is shown as a time string from the integer value; every other stat goes
				// through GameCoinUtil number formatting.
				propertyNum.text = typeId == 31 ? DateTimeExtend.ToSmartTimeFormatString((int)ranker.value) : GameCoinUtil.ToQianFenHaoString((long)ranker.value);
				PlayerIcon.gameObject.SetActive(false);
				AllianceIcon.gameObject.SetActive(true);
				AllianceIcon.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/" + ranker.aliance_icon);
			}
		}
	}

	void OnClick()
	{
		if (rank!=null)
		{
			// With no ranker, no request is sent, and the panel's Init shows its NoneTips instead
			// of a list.
			LittleLoading.Open();
			GameSendMsg.C2SSendRankingDetail(typeFlag, typeId);
		}
		GameObject win = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Ranking/RankingItemMsgPanel",0);
		win.GetComponent<RankingDetailShow>().Init(typeFlag, typeId, rank);
	}
}
