using UnityEngine;

/// <summary>
/// One tier card in the VIP window's scrolling row: "VIP n", the points it needs, and whether the
/// player has reached it (current tier highlighted, higher tiers locked). The window reads
/// ThisLevel from the card centred in the row.
/// </summary>
public class VIPItem : MonoBehaviour
{
    public UILabel LevelLab;
    public UILabel PointLab;
    public GameObject CurrentMark;
    public GameObject LockMark;

    public int ThisLevel;

    public void InitVIPItem(int level, int playerLevel)
    {
        ThisLevel = level;
        if (LevelLab != null) LevelLab.text = "VIP " + level;
        if (PointLab != null)
        {
            ExlRow row = ExlDataMgr.VIPLimit.GetRowById(level);
            PointLab.text = row == null ? string.Empty : GameCoinUtil.ToQianFenHaoString((int)row.GetRowField(ExlField_VIPLimit.NeedPt));
        }
        if (CurrentMark != null) CurrentMark.SetActive(level == playerLevel);
        if (LockMark != null) LockMark.SetActive(level > playerLevel);
    }
}
