/*
 * Renders one row of a detailed ranking list, as a player row (flag 1) or an alliance row. Init
 * sets the name, value, icon and rank decoration. It also stores the role or alliance id that the
 * click handlers use. Clicking an alliance icon sends a request. The reply comes back through
 * OtherAllianceInfo, which each enabled row handles, so the handler only opens the info window
 * when the reply matches this row's alliance.
 */
using UnityEngine;
using net_pb;

public class RankingDetailItemMsg : MonoBehaviour {

	public UISprite RankSpr;
	public UILabel RankLabel;
	public UITexture Iconimage;
	public UILabel propertyName;
	public UILabel propertyNum;
	public UISprite RankMySpecialBg;
	public UISprite RankOtherSpecialBg;

	private int curItemFlag;

	/// <summary>
	/// Set only for player rows; OnClickPlayerIcon compares it with the local role id.
	/// </summary>
	private long curPlayerRoleId;

	/// <summary>
	/// Set only for alliance rows; sent with the info request and matched against the reply.
	/// </summary>
	private long curAllianceId;

	/// <summary>
	/// Subscribed only while the row is enabled, so hidden pooled rows ignore alliance replies.
	/// </summary>
	void OnEnable()
	{
		Game.Instance.OtherAllianceInfo += S2CAllianceOtherInfoSuccess;
	}

	void OnDisable()
	{
		Game.Instance.OtherAllianceInfo -= S2CAllianceOtherInfoSuccess;
	}

	public void Init(PBRanker ranker,int flag,int rankIndex,int typeId ,bool isSelf = false)
	{
		// A non-positive rank leaves everything as it was, including ids and labels from an
		// earlier use of a pooled row.
		if (rankIndex <= 0) return;
		curItemFlag = flag;
		if (flag == 1)
		{
			curPlayerRoleId = ranker.role_id;
			propertyName.text = (!string.IsNullOrEmpty(ranker.aliance_tag) ? ("(" + ranker.aliance_tag + ")") : string.Empty) + ranker.role_name;
			propertyNum.text = GameCoinUtil.ToQianFenHaoString((long)ranker.value);
			Iconimage.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + ranker.avatar);
		}
		else 
		{
			curAllianceId = ranker.allianceId;
			Iconimage.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/" + ranker.aliance_icon);
			propertyName.text = (!string.IsNullOrEmpty(ranker.aliance_tag) ? ("(" + ranker.aliance_tag + ")") : string.Empty) + ranker.aliance_name;
			if (typeId == 31)
			{
				propertyNum.text = DateTimeExtend.ToSmartTimeFormatString((int)ranker.value);
			}else{
				propertyNum.text = GameCoinUtil.ToQianFenHaoString((long)ranker.value);
			}
		}
		// The top three get a medal sprite instead of a number. The local player's row uses its
		// own highlight, and other rows get the tinted background from GetRankSpecialBg.
		if (rankIndex == 1 || rankIndex == 2 ||rankIndex == 3)
		{
			if (isSelf)
			{
				RankMySpecialBg.gameObject.SetActive(true);
				RankOtherSpecialBg.gameObject.SetActive(false);
			}else
			{
				RankMySpecialBg.gameObject.SetActive(false);
				RankOtherSpecialBg.gameObject.SetActive(true);
				RankOtherSpecialBg.color = GetRankSpecialBg(rankIndex);
			}
			RankSpr.gameObject.SetActive(true);
			RankLabel.gameObject.SetActive(false);
			RankSpr.spriteName = GetRankSpr(rankIndex);
		}
		else
		{
			// For ranks 4 and above, only the self highlight can show, and the number is written
			// as text, such as "4".
			RankOtherSpecialBg.gameObject.SetActive(false);
			if (isSelf)
			{
				RankMySpecialBg.gameObject.SetActive(true);
			}else
			{
				RankMySpecialBg.gameObject.SetActive(false);
			}
			RankSpr.gameObject.SetActive(false);
			RankLabel.gameObject.SetActive(true);
			RankLabel.text = rankIndex.ToString();
		}
	}

	/// <summary>
	/// Returns an empty name for any rank outside 1 to 3; Init only calls it for those ranks.
	/// </summary>
	private string GetRankSpr(int rank)
	{
		string resultSpr = string.Empty;
		switch(rank)
		{
			case 1:
				resultSpr = "PHB-No1";
				break;
			case 2:
				resultSpr = "PHB-No2";
				break;
			case 3:
				resultSpr = "PHB-No3";
				break;
		}
		return resultSpr;
	}

	/// <summary>
	/// All three colours are white and differ only in alpha: 1 for rank 1, about 0.71 for rank 2
	/// and about 0.48 for rank 3.
	/// </summary>
	private Color GetRankSpecialBg(int rank)
	{
		Color resultSpr = Color.white;
		switch(rank)
		{
			case 1:
				resultSpr = new Color(255/255f, 255/255f, 255/255f, 1f);
				break;
			case 2:
				resultSpr = new Color(255/255f, 255/255f, 255/255f, 180/255f);
				break;
			case 3:
				resultSpr = new Color(255/255f, 255/255f, 255/255f, 122/255f);
				break;
		}
		return resultSpr;
	}

	public void OnClickPlayerIcon()
	{
		// Clicking your own row opens nothing.
		if (curPlayerRoleId != Game.Instance.ClientRoleInfo.role_id)
        {
            var win = WorldUIMain.Instance.OpenWindows("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
            win.GetComponent<RoleOtherAttrbute>().InitOtherAttrbute(curPlayerRoleId, 0);
        }
	}

	public void OnClickAllianceIcon()
    {
        // The loading indicator opened here is closed in S2CAllianceOtherInfoSuccess when the
        // reply's id matches this row.
        LittleLoading.Open();
        GameSendMsg.AllianceShowOtherInfo(curAllianceId, Game.Instance.ClientRoleInfo.serverId);
    }

	private void S2CAllianceOtherInfoSuccess(PBAlliance alliance)
    {
		if (curAllianceId == alliance.id)
        {
            LittleLoading.Close();
            GameObject otherAlliance = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceInformation");
            AllianceInformation script = otherAlliance.GetComponent<AllianceInformation>();
            script.InitAllianceInfo(alliance, 1);
        }
    }
}
