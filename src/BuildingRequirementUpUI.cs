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
    /// Upgrading is possible when every need is met; paying gold covers missing resources, items
    /// and a busy queue, but not a missing building.
    /// </summary>
    public void SetActiveState(int upState)
    {
        UpgradeBtn.isEnabled = upState == (int)BuildUpState.ResourceCanUpgrade;
        GoldBtn.isEnabled = upState != (int)BuildUpState.NeedBuilding;
    }
}
