/*
 * Shows the reward window after a building levels up. OpenRewardPanel opens the window, or hands
 * the building id and level to the guide manager during some guide steps. InitLevelUpReward fills
 * in the unlock text, adds one list entry for each reward item configured for that building and
 * level, and collects those items into _reward. ClickCollectBtn closes the window and passes the
 * collected rewards on. An effect object starts hidden and is switched on or off by a game event.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUpRewardUI : MonoBehaviour
{
	public GameObject RewardListParents;

	public UILabel TipLab;

	public GameObject Unlock;

	public UILabel UnlockLabel;

	public GameObject Effect;

	/// <summary>
	/// Stays null when no LevelupReward row matches, and then collecting passes nothing on.
	/// </summary>
	private List<net_pb.PBReward> _reward;

	private void Awake()
	{
		ShowEffect(false);
	}

	private void Start()
	{
		AudioClip clip = Resources.Load("Musics/gnmusic/zcshengji") as AudioClip;
		BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(clip);
	}

	private void OnEnable()
	{
		Game.PopupControlMgr.NowOpen = true;
		Singleton<Game>.Instance.LevelUpRewardSuccess += GetRewardSuccess;
		Singleton<Game>.Instance.ShowWindowEffect += ShowEffect;
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.LevelUpRewardSuccess -= GetRewardSuccess;
		Singleton<Game>.Instance.ShowWindowEffect -= ShowEffect;
	}

	private void ShowEffect(bool ifshow)
	{
		GameDebug.Log("特效\t\t" + ifshow, "MyDebug=");
		if (Effect != null)
		{
			Effect.SetActive(ifshow);
		}
		else
		{
			GameDebug.Log("NULL", "MyDebug=");
		}
	}

	public void ClickCollectBtn()
	{
		WorldUIMain.Instance.CloseWindows(null);
		ShowEffect(false);
		if (_reward != null)
		{
			Singleton<Game>.Instance.IsOpenByLevelUp = true;
			Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(_reward);
		}
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.AFTER_GRADE);
		// The hero level box opens only when no popup is waiting and no UI guide is active.
		if (Game.PopupControlMgr.PopupDic == null || Game.PopupControlMgr.PopupDic.Count <= 0)
		{
			if (!UIGuideMgr.gettype())
			{
				HeroLevelUpBox.ShowHeroLevelBox();
			}
		}
	}

	public void GetRewardSuccess()
	{
	}

	public void InitLevelUpReward(int buildId, int buildLevel)
	{
		GameObject listPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/LevelUpRewardUIList", false, true, true);
		ExlRow baseRow = ExlDataMgr.BaseUP.GetRowById(buildLevel);
		// An Info_2 value of "0" means there is no unlock text, so the tip label shows instead.
		if (baseRow != null && baseRow.GetRowField(ExlField_BaseUP.Info_2).ToString() != "0")
		{
			Unlock.SetActive(true);
			TipLab.gameObject.SetActive(false);
			UnlockLabel.text = ExlDataMgr.GetTranslation(baseRow.GetRowField(ExlField_BaseUP.Info_2).ToString());
		}
		else
		{
			Unlock.SetActive(false);
			TipLab.gameObject.SetActive(true);
		}
		for (int rowIndex = 0; rowIndex < ExlDataMgr.LevelupReward.GetRowCount(); rowIndex++)
		{
			ExlRow row = ExlDataMgr.LevelupReward.GetRowByIndex(rowIndex);
			// Only the first row that matches both building id and level is used; the break below
			// ends the search.
			if (row != null && (int)row.GetRowField(ExlField_LevelupReward.BuildID) == buildId && (int)row.GetRowField(ExlField_LevelupReward.Level) == buildLevel)
			{
				_reward = new List<net_pb.PBReward>();
				// Each row has ten item and count column pairs. An item id of -1 marks an empty
				// slot, which gets no list entry and no reward.
				int slotCount = 10;
				for (int slot = 0; slot < slotCount; slot++)
				{
					int itemId = (int)row.GetRowField(ExlField_LevelupReward.ItemID[slot]);
					int itemCount = (int)row.GetRowField(ExlField_LevelupReward.Count[slot]);
					if (itemId != -1)
					{
						GameObject child = NGUITools.AddChild(RewardListParents, listPrefab);
						// Two-digit slot names, e.g. slot 3 becomes reward03.
						child.name = "reward" + string.Format("{0:d2}", slot);
						LevelUpRewardUIList list = child.GetComponent<LevelUpRewardUIList>();
						list.InitLevelUpRewardUIList(itemId, itemCount);
						net_pb.PBReward reward = new net_pb.PBReward();
						reward.type = 7;
						reward.arg1 = itemId;
						reward.arg2 = itemCount;
						_reward.Add(reward);
					}
				}
				break;
			}
		}
		// Runs once after every child is added, and also when nothing was added.
		RewardListParents.GetComponent<UITable>().Reposition();
	}

	public static void OpenRewardPanel(int buildId, int buildLevel)
	{
		// During a guide whose id is not 5, no window opens and the guide manager gets the
		// building id and level instead.
		if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 5)
		{
			Game.FreshmanGuideMgr.StrongHoldLevelUp(buildId, buildLevel);
			return;
		}
		Game.BaseUped = true;
		WorldUIMain.Instance.CloseAllUIPanel();
		GameObject window = WorldUIMain.Instance.OpenWindows("Prefabs/CommonPrefab/LevelUpRewardUI", false);
		LevelUpRewardUI rewardUI = window.GetComponent<LevelUpRewardUI>();
		rewardUI.InitLevelUpReward(buildId, buildLevel);
		Game.FreshmanGuideMgr.StrongHoldLevelUp(0, 0);
	}
}
