/// <summary>
/// The action buttons shown around a miracle on the world map.
/// </summary>
public enum MiracleBtnType
{
    Btn_Info,
    Btn_Reward,
    Btn_Defense,
    Btn_Attack,
    Btn_Explanation,
    Btn_Honhor,
}
