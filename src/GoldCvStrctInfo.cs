/// <summary>
/// The gold carrier's times (Game.CVMgr.GoldCvStrctInfoC): below 0 while it can be bought, or
/// upgraded; otherwise the unix seconds when that started.
/// </summary>
public class GoldCvStrctInfo
{
    public long GoldBuyTime = -1;
    public long GoldUpGradeTime = -1;
}
