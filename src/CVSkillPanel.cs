/*
 * Shows the skill tree of one carrier and keeps it current. InitCVSkillTree reads the carrier's
 * skill points and creates one CVSkillList row for each skill entry stored under that produce id.
 * While the panel is enabled it listens to Game events for skill level changes, resets and point
 * changes, and updates the rows and the point label from them. The reset button opens an item
 * window whose callback sends the reset request. InitCVSkillTree must run before skill events
 * arrive, because HSkillList is created there.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class CVSkillPanel : MonoBehaviour
{
	public UILabel SkillTipsLabel;
	public UILabel SkillPointLab;
	public GameObject ResetSkillBtn;
	public GameObject SkillParent;
	public int SkillPointCount = default(int);
	List<CVSkillList> HSkillList;
	GameObject SkillPrefab;
	int curCVProduceId;
	int curInfoId;
	static CVSkillPanel _instance;
	public static CVSkillPanel Instance
	{
		get
		{
			return _instance;
		}
	}
	void Awake()
	{
		_instance = this;
		SkillPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVSkillList");
	}

	void OnEnable()
	{
		Singleton<Game>.Instance.CVSkillUpdateEvent += CVSkillUpdate;
		Singleton<Game>.Instance.CVSkilResetUpdateEvent += CVSkillResetUpdate;
		Singleton<Game>.Instance.CVSkillPointUpdateEvent += CVSkillPointUpdate;
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.CVSkillUpdateEvent -= CVSkillUpdate;
		Singleton<Game>.Instance.CVSkilResetUpdateEvent -= CVSkillResetUpdate;
		Singleton<Game>.Instance.CVSkillPointUpdateEvent -= CVSkillPointUpdate;
	}

	/// <summary>
	/// Point updates for another carrier leave SkillPointCount unchanged, but the label is still
	/// rewritten.
	/// </summary>
	void CVSkillPointUpdate(PBIntKeyValue point)
	{
		if(point.key == curCVProduceId)
		{
			SkillPointCount = point.value;
		}
		SkillPointLab.text = SkillPointCount.ToString();
	}

	/// <summary>
	/// A row whose own skill matches gets the new level. A row linked to that skill at exactly its
	/// unlock level is refreshed at level 0 when its id is among the linked ids. For example, if
	/// skill 5 reaches level 3, a row with LinkSkillID 5 and UnlockSkillLevel 3 whose id is listed
	/// gets Refresh(0).
	/// </summary>
	void CVSkillUpdate(int cvproduceId,int skillId,int skillLv)
	{
		for(int i = 0; i < HSkillList.Count; i++)
		{
			if(HSkillList[i].curCVSkillId == skillId)
			{
				HSkillList[i].Refresh(skillLv);
			}
			if(HSkillList[i].LinkSkillID == skillId && HSkillList[i].UnlockSkillLevel == skillLv)
			{
				foreach(int id in ExlField_CVSkill.GetSkillIdByLinkId(skillId,skillLv))
				{
					if(HSkillList[i].curCVSkillId == id)	
					HSkillList[i].Refresh(0);
				}
			}
		}
	}

	void CVSkillResetUpdate()
	{
		foreach(CVSkillList skillList in HSkillList)
		{
			skillList.ResetSkill();
		}
		Singleton<MessageTotalMgr>.Instance.PushMessage(110);//CV洗点成功
	}

	public void InitCVSkillTree(int CVProduceId,int CVInfoId)
	{
		// The list is replaced on each call, so events only reach rows built by the latest call.
		HSkillList = new List<CVSkillList>();
		curCVProduceId = CVProduceId;
		curInfoId = CVInfoId;

		foreach(S2CAirCraftCarrier infoList in Game.CVMgr.CVInfoList)
		{
			if(infoList.produceId == curCVProduceId)
			{
				SkillPointCount = infoList.skillPoint;
			}
			SkillPointLab.text = SkillPointCount.ToString();
		}

		// Each pair in the carrier's list supplies a row's skill key and value, and the child is
		// named "skill" plus its index.
		foreach(KeyValuePair<int,List<PBIntKeyValue>> dic in Game.CVMgr.CVSkillDic)
		{
			if(dic.Key == curCVProduceId)
			{
				for(int i = 0; i < dic.Value.Count; i++)
				{
					GameObject Obj = NGUITools.AddChild(SkillParent,SkillPrefab);
					Obj.name = "skill" + i;
					var SkillList = Obj.GetComponent<CVSkillList>();
					SkillList.InitSkillList(curInfoId,curCVProduceId,dic.Value[i].key,dic.Value[i].value);

					HSkillList.Add(SkillList);
				}
			}
		}
	}

	/// <summary>
	/// The reset request is not sent here. LookItemNum is passed as the window's callback and sends
	/// it.
	/// </summary>
	public void ClickResetBtn()
	{
		GameObject itemSW = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemSingle");
		if(itemSW == null)
		{
			return;
		}
		var itemSingle = itemSW.GetComponent<ItemSingle>();
		itemSingle.InitItemSingle(14,LookItemNum,null,ExlDataMgr.GetText(1701));
	}

	public void OnClickClose()
	{
		WorldUIMain.Instance.CloseWindows(gameObject);
	}

	/// <summary>
	/// The callback argument is ignored, and the request carries only the current produce id.
	/// </summary>
	void LookItemNum(object msg)
	{
		GameSendMsg.C2SResetCVSkill(curCVProduceId);
	}

	void OnDestroy()
	{
		HSkillList.Clear();
	}
}
