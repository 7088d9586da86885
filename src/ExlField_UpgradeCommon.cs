/// <summary>
/// Column numbers of the building upgrade tables under the names the older windows use. Every
/// upgrade table starts with the same common columns (see ExlField_BuildingUpgradeCommon), so
/// these are read once from the base's table: the first building needed (NeedBuilding_1, -1 none,
/// at NeedBuilding_1_lv) and a second one (NeedBuilding_2, -1 none), the wood, stone and ore
/// (silver) needed (the NeedNum_1 to NeedNum_3 columns), the build time in seconds, the power and
/// the hero experience a level gives.
/// </summary>
public class ExlField_UpgradeCommon
{
    public static int NeedBuilding_1;
    public static int NeedBuilding_1_lv;
    public static int NeedBuilding_2;
    public static int NeedBuilding_2_lv;
    public static int NeedWood;
    public static int NeedStone;
    public static int NeedOre;
    public static int OriginalTime;
    public static int Power;
    public static int HeroXp;

    static ExlField_UpgradeCommon()
    {
        ExlData data = ExlDataMgr.BaseUP;
        if (data != null)
        {
            data.GetFieldByName("NeedBuilding", out NeedBuilding_1);
            data.GetFieldByName("NeedBuildingLv", out NeedBuilding_1_lv);
            data.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
            data.GetFieldByName("NeedBuildingLv_2", out NeedBuilding_2_lv);
            data.GetFieldByName("NeedNum_1", out NeedWood);
            data.GetFieldByName("NeedNum_2", out NeedStone);
            data.GetFieldByName("NeedNum_3", out NeedOre);
            data.GetFieldByName("OriginalTime", out OriginalTime);
            data.GetFieldByName("Power", out Power);
            data.GetFieldByName("HeroXp", out HeroXp);
        }
    }
}
