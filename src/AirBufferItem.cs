using UnityEngine;

/// <summary>
/// One buff of a plane or carrier: its icon in a frame; a buff not yet unlocked is greyed and
/// tells the grade that unlocks it.
/// </summary>
public class AirBufferItem : MonoBehaviour
{
    public UITexture Icon;
    public UISprite Kuang;
    public UILabel NeedLab;

    public int BuffId;
    public bool Activated;
    public int UnlockValue;
    public bool IsPlane;
    public int Quality;
    /// <summary>
    /// Set for a buff shown on a carrier's deployed planes.
    /// </summary>
    public bool isInAC;

    /// <summary>
    /// Shows the buff. A locked one (activated false) shows unlockValue, the grade it needs; for a
    /// plane (isPlane) quality is the plane's grade now.
    /// </summary>
    public void InitAirBufferItem(int buffId, bool activated, int unlockValue, bool isPlane = false, int quality = 0)
    {
        BuffId = buffId;
        Activated = activated;
        UnlockValue = unlockValue;
        IsPlane = isPlane;
        Quality = quality;
        Icon.mainTexture = GameAssetCache.LoadTexture("Textures/Buff/" + buffId, false, true, true);
        Icon.color = activated ? Color.white : Color.gray;
        NeedLab.gameObject.SetActive(!activated);
        NeedLab.text = "+" + unlockValue;
    }

    /// <summary>
    /// The frame: 1 a buff on the attacker, 2 on the defender, 3 a carrier's locked buff.
    /// </summary>
    public void showKuang(int type)
    {
        Kuang.spriteName = "FJ-buffkuang" + type;
    }
}
