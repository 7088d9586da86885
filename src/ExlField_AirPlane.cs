/// <summary>
/// Column numbers of the plane table (Resources/Data/AirPlane.txt) and the plane lookups: one row
/// a plane, its type (1 fighter, 2 dive bomber, 3 torpedo bomber) with the type's name
/// translation key, its name and tip translation keys, its quality, the plane it improves to
/// (NextID, 0 none), its highest level and its icon path; how many planes a squadron has and
/// their attack at level 1 (Num, Attack) with what each further level adds (Num_Up, Attack_Up),
/// the most planes a carrier takes (MaxNum), its attack pattern (AttackWay, an AttackType id),
/// what improving it costs (Need_Item, Item_Num, NeedUranium, Need_Time in seconds; ItemBoxID
/// where the item comes from), its buffs (comma lists matched by place: Buff_DataID BuffData
/// ids, Buff_Activate 1 active from the start, Buff_Quality the quality that unlocks the rest)
/// and PlaneLevel, the factor of its level experience.
/// </summary>
public class ExlField_AirPlane
{
    public static int PlaneType;
    public static int PlaneTypeName;
    public static int PlaneQuality;
    public static int NextID;
    public static int Level_Max;

    public static int Res;
    public static int PlaneID;
    public static int PlaneName;
    public static int EquipTip;
    public static int MaxNum;
    public static int AttackWay;
    public static int Need_Item;
    public static int Item_Num;
    public static int Need_Time;
    public static int NeedUranium;
    public static int ItemBoxID;
    public static int Buff_DataID;
    public static int Buff_Activate;
    public static int Buff_Quality;
    public static int PlaneLevel;

    private static int Num;
    private static int Num_Up;
    private static int Attack;
    private static int Attack_Up;

    static ExlField_AirPlane()
    {
        ExlData data = ExlDataMgr.AirPlane;
        if (data != null)
        {
            data.GetFieldByName("PlaneID", out PlaneID);
            data.GetFieldByName("PlaneName", out PlaneName);
            data.GetFieldByName("EquipTip", out EquipTip);
            data.GetFieldByName("MaxNum", out MaxNum);
            data.GetFieldByName("AttackWay", out AttackWay);
            data.GetFieldByName("Need_Item", out Need_Item);
            data.GetFieldByName("Item_Num", out Item_Num);
            data.GetFieldByName("Need_Time", out Need_Time);
            data.GetFieldByName("NeedUranium", out NeedUranium);
            data.GetFieldByName("ItemBoxID", out ItemBoxID);
            data.GetFieldByName("Buff_DataID", out Buff_DataID);
            data.GetFieldByName("Buff_Activate", out Buff_Activate);
            data.GetFieldByName("Buff_Quality", out Buff_Quality);
            data.GetFieldByName("PlaneLevel", out PlaneLevel);
            data.GetFieldByName("PlaneType", out PlaneType);
            data.GetFieldByName("PlaneTypeName", out PlaneTypeName);
            data.GetFieldByName("PlaneQuality", out PlaneQuality);
            data.GetFieldByName("NextID", out NextID);
            data.GetFieldByName("Level_Max", out Level_Max);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("Num", out Num);
            data.GetFieldByName("Num_Up", out Num_Up);
            data.GetFieldByName("Attack", out Attack);
            data.GetFieldByName("Attack_Up", out Attack_Up);
        }
    }

    /// <summary>
    /// The icon path of a plane; empty for an unknown id.
    /// </summary>
    public static string GetRes(int planeId)
    {
        ExlData data = ExlDataMgr.AirPlane;
        ExlRow row = data == null ? null : data.GetRowById(planeId);
        return row == null ? string.Empty : row.GetRowField(Res).ToString();
    }

    private static ExlRow Row(int planeId)
    {
        ExlData data = ExlDataMgr.AirPlane;
        return data == null ? null : data.GetRowById(planeId);
    }

    /// <summary>
    /// How many planes a squadron of a plane has at a level: Num + Num_Up * (level - 1), at most
    /// MaxNum; 0 for an unknown id.
    /// </summary>
    public static int GetAirPlaneNum(int planeId, int level)
    {
        ExlRow row = Row(planeId);
        if (row == null)
        {
            return 0;
        }
        int num = (int)row.GetRowField(Num) + (int)row.GetRowField(Num_Up) * (level - 1);
        return System.Math.Min(num, (int)row.GetRowField(MaxNum));
    }

    /// <summary>
    /// The attack of a plane at a level: Attack + Attack_Up * (level - 1); 0 for an unknown id.
    /// </summary>
    public static int GetAirPlaneAttack(int planeId, int level)
    {
        ExlRow row = Row(planeId);
        if (row == null)
        {
            return 0;
        }
        return (int)row.GetRowField(Attack) + (int)row.GetRowField(Attack_Up) * (level - 1);
    }

    /// <summary>
    /// The highest level of a plane; for 0 (or an unknown id) the highest level of any plane.
    /// </summary>
    public static int GetLevelMax(int planeId)
    {
        ExlRow row = Row(planeId);
        if (row != null)
        {
            return (int)row.GetRowField(Level_Max);
        }
        int max = 0;
        ExlData data = ExlDataMgr.AirPlane;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            max = System.Math.Max(max, (int)data.GetRowByIndex(i).GetRowField(Level_Max));
        }
        return max;
    }
}
