using net_pb;
using UnityEngine;

/// <summary>
/// The bottom bar of the build and upgrade window: the upgrade button, the gold button with the
/// price that skips every missing need, and the note shown at the top level.
/// </summary>
public class BuildingRequirementUpUI : MonoBehaviour
{
    public UIButton UpgradeBtn;
    public UIButton GoldBtn;
    public UILabel GoldLab;
    public GameObject MaxLevelTip;

    public S2CBuildingInfo Info;
    public BuildingCreateOrUpgradeState State;
    public int Gold;

    /// <summary>
    /// upState is the requirement check (BuildUpState); gold the price of doing it at once.
    /// </summary>
    public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState state, int upState, int gold)
    {
        Info = info;
        State = state;
        Gold = gold;
        MaxLevelTip.SetActive(false);
        UpgradeBtn.gameObject.SetActive(true);
        GoldBtn.gameObject.SetActive(true);
        GoldLab.text = GameCoinUtil.ToQianFenHaoString(gold);
        SetActiveState(upState);
    }

    /// <summary>
    /// The building is at its top level: no buttons, the note instead.
    /// </summary>
    public void InitByBuildingMaxLev(S2CBuildingInfo info)
    {
        Info = info;
        MaxLevelTip.SetActive(true);
        UpgradeBtn.gameObject.SetActive(false);
        GoldBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Upgrading for time is possible when every need is met and a builder is free (NeedQueue:
    /// the upgrade takes the queue); paying gold covers missing resources, items and a busy
    /// queue, but not a missing building.
    /// </summary>
    public void SetActiveState(int upState)
    {
        UpgradeBtn.isEnabled = upState == (int)BuildUpState.NeedQueue;
        GoldBtn.isEnabled = upState != (int)BuildUpState.NeedBuilding;
    }

    /// <summary>
    /// The upgrade (build) button: the build or upgrade for time (opt_type 0).
    /// </summary>
    public void OnUpgradeClick()
    {
        Send(0);
    }

    /// <summary>
    /// The gold button: done at once for the price shown (opt_type 1). Not enough gold pushes
    /// message -10100; with role flag 209 set the player confirms the price first.
    /// </summary>
    public void OnGoldClick()
    {
        if (Gold > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }
        if (Singleton<Game>.Instance.RoleData[209] != 0)
        {
            MessageCase msgcase = new MessageCase();
            msgcase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(Gold)), WorldUIMain.Instance.CenterCityUI, OnGoldConfirmed, null, null, null);
        }
        else
        {
            OnGoldConfirmed(null);
        }
    }

    void OnGoldConfirmed(object obj)
    {
        Send(1);
    }

    /// <summary>
    /// Sends the build or upgrade and closes the window (BuildRequirementUI's own close).
    /// </summary>
    void Send(int optType)
    {
        LittleLoading.Open(20f);
        if (State == BuildingCreateOrUpgradeState.ENormal)
        {
            C2SBuild build = new C2SBuild();
            build.build_id = Info.type;
            build.land_id = Info.id;
            build.opt_type = optType;
            GameSendMsg.SendC2SBuild(build);
        }
        else
        {
            C2SUpgrade upgrade = new C2SUpgrade();
            upgrade.land_id = Info.id;
            upgrade.opt_type = optType;
            GameSendMsg.SendC2SUpgrade(upgrade);
        }
        GetComponentInParent<BuildRequirementUI>().CloseBtn();
    }
}
