/*
 * Drives one row in the alliance lists. InitAllianceRecommend fills the labels and badge and sets
 * AllianListType, which decides the join button's label and the request ClickJoinBtn sends. While
 * enabled, each row listens for other-alliance info and opens the detail window only when the
 * reply's id matches its own Id. The view, deny and join handlers open a loading indicator
 * alongside their requests.
 */
using UnityEngine;
using Proto30;
using Protocol;
using System;
using Random = UnityEngine.Random;

public class AllianceJoinList : MonoBehaviour
{
	[HideInInspector]
	public long Id;//联盟ID

	[HideInInspector]
	public int CityId;//城市ID

	public UITexture Icon;//联盟徽章
	public UILabel Name;//联盟名字
	public UILabel Leader;//盟主信息
	public UILabel RoleNum;//人数
	public UILabel Power;//战力
	public UILabel GiftLevel;//等级
	public UILabel KillsNum;//击杀数量
	public UIButton JoinBtn;//操作按钮
	public UILabel JoinBtnLab;//操作按钮lab
	public UIButton DenyBtn;//拒绝按钮
	public UILabel DenyBtnLab;

	public UILabel ViewBtnLabel;
	public GameObject ListBg;

	public UILabel DenyInviteBtnLabel;

	/// <summary>
	/// BtnState and ClickJoinBtn also handle type 3 and any higher value.
	/// </summary>
	[HideInInspector]
	public int AllianListType;//0是申请页，1是审核页，2是邀请信息页
	private int allianceMemberCount;
	private string _allianceName = string.Empty;

	//联盟名字 带联盟标识
	public string AllianceName
	{
		get
		{
			return _allianceName;
		}
	}

	void OnEnable()
	{
		Singleton<Game>.Instance.OtherAllianceInfo += this.OtherAllianceInfo;
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.OtherAllianceInfo -= this.OtherAllianceInfo;
	}

	public void InitAllianceRecommend(net_pb.PBAlliance allianList, int Type, int index = 0)
	{
		// Even indices show the row background and odd ones hide it; for example, index 3 hides
		// it. Callers that omit index get it shown.
		if (index % 2 == 0)
		{
			if (ListBg != null)
			{
				ListBg.SetActive(true);
			}
		}
		else
		{
			if (ListBg != null)
			{
				ListBg.SetActive(false);
			}
		}
		AllianListType = Type;
		// Stored before BtnState runs, because type 0 compares it with the member limit.
		allianceMemberCount = (int)allianList.members_num;
		BtnState(AllianListType, allianList.recruit_state);
		Id = allianList.id;
		CityId = allianList.country_id;
		// Kept in the form (tag)name for the AllianceName property.
		_allianceName = "(" + allianList.tag + ")" + allianList.name;
		Name.text = _allianceName;
		Leader.text = "[5e838d]" + ExlDataMgr.GetText(26) + " [cee9ff]" + allianList.role_name;
		RoleNum.text = allianList.members_num.ToString();
		Power.text = GameCoinUtil.ToQianFenHaoString(allianList.power);
		int AllianceLevel = allianList.gift_level;

		GiftLevel.text = ExlField_AllianceGiftLv.GetGiftGeneral(AllianceLevel);
		int qType = ExlField_AllianceGiftLv.GetGiftGeneralQua(AllianceLevel);
		GiftLevel.color = Game.DockMgr.GetQualityColor(qType);
		KillsNum.text = GameCoinUtil.ToQianFenHaoString(allianList.kills);
		string res = "Textures/AllianceIcon/" + allianList.symbol;
		Icon.mainTexture = GameAssetCache.LoadTexture(res, false, true, true);
        if(ViewBtnLabel != null)
		ViewBtnLabel.text = ExlDataMgr.GetText(187);
        if (DenyInviteBtnLabel != null)
            DenyInviteBtnLabel.text = ExlDataMgr.GetText(197);
	}

	
	void BtnState(int Type, int RecruitState = 1)
	{
		// The deny button is hidden by default and shown only for type 2.
		DenyBtn.gameObject.SetActive(false);
		if (Type == 0)//没加入联盟的国家内申请按钮处理
		{
			if (RecruitState == 0)
			{
				JoinBtnLab.text = ExlDataMgr.GetText(30);
			}
			else
			{
				// The limit is game config arg1 parsed as an int. For example, 49 members under a
				// limit of 50 enables joining, while 50 members shows the same label as closed
				// recruitment.
				int maxMember = int.Parse(ExlField_GameConfig.GetArg1((int)PBGameConfigID.allianceMemberMax));
				if (allianceMemberCount < maxMember)
				{
					JoinBtnLab.text = ExlDataMgr.GetText(1833);
					if (JoinBtn != null)
					{
						JoinBtn.isEnabled = true;
					}
				}
				else
				{
					JoinBtnLab.text = ExlDataMgr.GetText(30);
				}
			}
		}
		else if (Type == 1)//审核页
		{
			JoinBtnLab.text = ExlDataMgr.GetText(29);
		}
		else if (Type == 2)//邀请，显示拒绝按钮
		{
			DenyBtn.gameObject.SetActive(true);
			JoinBtnLab.text = ExlDataMgr.GetText(1856);
		}
		else if (Type == 3)//申请记录
		{
			JoinBtnLab.text = ExlDataMgr.GetText(28);
		}
		else//当前联盟的申请
		{
			JoinBtnLab.text = ExlDataMgr.GetText(27);
		}
	}

	void OtherAllianceInfo(net_pb.PBAlliance otherAInfo)
	{
		LittleLoading.Close();
		// Every enabled row receives this event, so only the matching row opens the window, as
		// another alliance (type 1).
		if (otherAInfo.id == Id)
		{
			GameObject obj = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceInformation", false);
			AllianceInformation AInfo = obj.GetComponent<AllianceInformation>();
			AInfo.InitAllianceInfo(otherAInfo, 1);
		}
	}

    //查看联盟信息
	void ClickViewBtn()
	{
		LittleLoading.Open(10);
		// Requests the player's application list together with the alliance info.
		GameSendMsg.AllianceGetMyApplyList();
		GameSendMsg.AllianceShowOtherInfo(Id, CityId);
	}

	//拒绝邀请
	void ClickDenyBtn()
	{
		LittleLoading.Open(10);
		GameSendMsg.AllianceNoPlayerOpt((int)PBAllianceNoPlayerOptType.OPT_DENYINVITE, Id, "0");
	}

    void ClickJoinBtn()
    {
		//申请列表
		if (AllianListType == 0){
            GameSendMsg.C2SAllianceJoin(Id);
        }
		//审核列表
		else if (AllianListType == 1)
		{
			GameSendMsg.AllianceNoPlayerOpt((int)PBAllianceNoPlayerOptType.OPT_CHECKAPPLY, Id, "0");
		}
		//邀请列表
		else if (AllianListType == 2)
		{
			// Accepting an invite uses the same operation as ClickDenyBtn, with "1" instead of
			// "0".
			GameSendMsg.AllianceNoPlayerOpt((int)PBAllianceNoPlayerOptType.OPT_DENYINVITE, Id, "1");
		}
		else if (AllianListType == 3)
		{
			// Type 3 and higher send an invite operation carrying the row's display name; they
			// differ only in the fourth argument.
			GameSendMsg.C2SAllianceOperate((int)PBAllianceOptType.ALLIANCE_OPT_INVITE, Id, "1", "0", null, Name.text, null);
		}
		else
		{
			GameSendMsg.C2SAllianceOperate((int)PBAllianceOptType.ALLIANCE_OPT_INVITE, Id, "1", "1", null, Name.text, null);
		}
		LittleLoading.Open(10);
    }
}
