using UnityEngine;

/// <summary>
/// One row of what an upgrade brings: an icon, what grows and by how much. Rows alternate their
/// background by their index in the list.
/// </summary>
public class BuildingRewardItem : MonoBehaviour
{
    public UILabel TitleLab;
    public UILabel ValueLab;
    public UITexture Icon;
    public UISprite Bg;

    public int Index;

    public void InitReward(string title, string value, string iconPath, int index)
    {
        Index = index;
        TitleLab.text = title;
        ValueLab.text = value;
        Icon.gameObject.SetActive(!string.IsNullOrEmpty(iconPath));
        if (!string.IsNullOrEmpty(iconPath))
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(iconPath, false, true, true);
        }
        Bg.spriteName = index % 2 == 0 ? "TY-tiaodi1" : "TY-tiaodi2";
    }
}
