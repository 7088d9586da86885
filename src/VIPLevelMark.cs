using UnityEngine;

/// <summary>
/// A tick on the VIP points slider: the tier's number and the points that reach it.
/// </summary>
public class VIPLevelMark : MonoBehaviour
{
    public UILabel LevelLab;
    public UILabel PointLab;

    public void InitVIPLevelMark(int level, int point)
    {
        if (LevelLab != null) LevelLab.text = level.ToString();
        if (PointLab != null) PointLab.text = GameCoinUtil.ToQianFenHaoString(point);
    }
}
