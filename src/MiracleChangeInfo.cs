using UnityEngine;

/// <summary>
/// A read-only popup for one honorary title: icon, name, what it gives, and (on the holder
/// variant) who holds it. The slot sets miracleSingInfo, then calls InitInfo.
/// </summary>
public class MiracleChangeInfo : MonoBehaviour
{
    public MiracleSingInfo miracleSingInfo;

    public UITexture Icon;
    public UILabel TitleName;
    public UILabel TitleInfo;
    public UILabel PlayerName;

    public void InitInfo()
    {
        if (miracleSingInfo == null) return;
        if (Icon != null) Icon.mainTexture = GameAssetCache.LoadTexture(miracleSingInfo.Res);
        if (TitleName != null) TitleName.text = miracleSingInfo.titleName;
        if (TitleInfo != null) TitleInfo.text = miracleSingInfo.titleInfo;
        if (PlayerName != null) PlayerName.text = miracleSingInfo.playerName ?? string.Empty;
    }
}
