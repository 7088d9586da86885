using net_pb;
using UnityEngine;

/// <summary>
/// One action button around a miracle on the world map. The miracle window places it in a slot
/// and tells it the layout (contest or barbarian stage, own alliance or not, honour button shown
/// or not); the slot index then picks the action, and a click runs it on the window.
/// </summary>
public class MiracleBtInfo : MonoBehaviour
{
    public UISprite Icon;
    public UILabel NameLab;

    /// <summary>Placed in a slot of the current layout (unplaced buttons are hidden).</summary>
    public bool ifUse;
    /// <summary>Whether the honour button is part of the layout.</summary>
    public bool ifShow;
    /// <summary>True while the miracle is contested, false in the barbarian stage.</summary>
    public bool MiraleType;
    public bool IsMyAlline;

    public MiracleBtnType BtnType;

    private PBRss miracleInfo;

    public void InitRss(PBRss info)
    {
        miracleInfo = info;
    }

    /// <summary>
    /// Slot order: details, reward, then defend (own alliance) or attack, then the explanation
    /// while contested, then the honour titles when shown.
    /// </summary>
    public void SetBtnType(int index)
    {
        MiracleBtnType fight = IsMyAlline ? MiracleBtnType.Btn_Defense : MiracleBtnType.Btn_Attack;
        MiracleBtnType[] order = MiraleType
            ? new MiracleBtnType[] { MiracleBtnType.Btn_Info, MiracleBtnType.Btn_Reward, fight, MiracleBtnType.Btn_Explanation, MiracleBtnType.Btn_Honhor }
            : new MiracleBtnType[] { MiracleBtnType.Btn_Info, MiracleBtnType.Btn_Reward, fight, MiracleBtnType.Btn_Honhor };
        // Without the honour button the window's layout has one slot less, so the last entry
        // is never reached.
        BtnType = order[Mathf.Clamp(index, 0, order.Length - 1)];
    }

    public void SetIcon()
    {
        if (Icon != null) Icon.spriteName = WorldMiralceUI.GetBtSp(BtnType);
        if (NameLab != null) NameLab.text = WorldMiralceUI.GetBtName(BtnType);
    }

    void OnClick()
    {
        if (WorldMiralceUI.Single != null) WorldMiralceUI.Single.miracleBt(BtnType);
    }
}
