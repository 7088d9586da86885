/// <summary>
/// Column numbers shared by the building upgrade tables (BaseUP, DockUP, OilRigUP, ...; one row
/// a level, the first column the level). Every upgrade table starts with the same common
/// columns in the same order, so the numbers read from one header hold for all of them; Init
/// reads them again from the header of the table in use. For the level of a row: the building
/// needed first (NeedBuilding, -1 none, at NeedBuildingLv), an item needed (NeedItem, -1 none,
/// NeedItemNum of it), the wood, stone and silver needed (NeedNum_1 to NeedNum_3, 0 none), the
/// build time in seconds (OriginalTime), the power it gives (Power), up to three boosts with
/// their totals at this level (Boosts_n a RoleBoosts id, BoostsNum_n), the skills it unlocks
/// (UnlockSkill_n, -1 none) and the three info values of the level list (Info_n, "0" or "-1"
/// none).
/// </summary>
public class ExlField_BuildingUpgradeCommon
{
    public static int Level;
    public static int NeedBuilding;
    public static int NeedBuildingLv;
    public static int NeedItem;
    public static int NeedItemNum;
    public static int NeedNum_1;
    public static int NeedNum_2;
    public static int NeedNum_3;
    public static int OriginalTime;
    public static int Power;
    public static int Boosts_1;
    public static int Boosts_2;
    public static int Boosts_3;
    public static int BoostsNum_1;
    public static int BoostsNum_2;
    public static int BoostsNum_3;
    public static int UnlockSkill_1;
    public static int UnlockSkill_2;
    public static int UnlockSkill_3;
    public static int Info_1;
    public static int Info_2;
    public static int Info_3;

    static ExlField_BuildingUpgradeCommon()
    {
        Init("BaseUP");
    }

    /// <summary>
    /// Takes the column numbers from the header of the upgrade table Resources/Data/name.
    /// </summary>
    public static void Init(string name)
    {
        ExlData data = ExlDataMgr.GetDataByName(name);
        if (data != null)
        {
            data.GetFieldByName("Level", out Level);
            data.GetFieldByName("NeedBuilding", out NeedBuilding);
            data.GetFieldByName("NeedBuildingLv", out NeedBuildingLv);
            data.GetFieldByName("NeedItem", out NeedItem);
            data.GetFieldByName("NeedItemNum", out NeedItemNum);
            data.GetFieldByName("NeedNum_1", out NeedNum_1);
            data.GetFieldByName("NeedNum_2", out NeedNum_2);
            data.GetFieldByName("NeedNum_3", out NeedNum_3);
            data.GetFieldByName("OriginalTime", out OriginalTime);
            data.GetFieldByName("Power", out Power);
            data.GetFieldByName("Boosts_1", out Boosts_1);
            data.GetFieldByName("Boosts_2", out Boosts_2);
            data.GetFieldByName("Boosts_3", out Boosts_3);
            data.GetFieldByName("BoostsNum_1", out BoostsNum_1);
            data.GetFieldByName("BoostsNum_2", out BoostsNum_2);
            data.GetFieldByName("BoostsNum_3", out BoostsNum_3);
            data.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
            data.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
            data.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
            data.GetFieldByName("Info_1", out Info_1);
            data.GetFieldByName("Info_2", out Info_2);
            data.GetFieldByName("Info_3", out Info_3);
        }
    }
}
