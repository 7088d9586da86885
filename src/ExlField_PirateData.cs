using System.Collections.Generic;
using net_pb;

/// <summary>
/// Column numbers of the pirate table (Resources/Data/PirateData.txt) and the pirate lookups.
/// A pirate's id is its faction number (0 up) * 21 + its level (1 to 21); a row holds its head
/// image, its carrier (a CVData id) and the carrier's level, the translation keys of its
/// faction's name on the world map (WorldName, Faction), of its own name and of the scene it is
/// found in (SceneShow), and the ships its carrier leads (Troops). Its detail window reads the
/// carrier's command (CV_Command, the ships a slot holds) and health (CV_HP), the ids in the
/// formation grids Cell_1.. (planes in grids 1 to 3 at levels Level1 to Level3, ships in the
/// others; -1 an empty grid).
/// </summary>
public class ExlField_PirateData
{
    public static int PirateHead;
    public static int CV_ID;
    public static int CV_LV;
    public static int CV_Command;
    public static int CV_HP;
    public static int Level1;
    public static int Level2;
    public static int Level3;

    /// <summary>
    /// The columns Cell_1, Cell_2, ... in order.
    /// </summary>
    public static int[] Cell;
    public static int SceneShow;

    private static int WorldName;
    private static int Name;
    private static int Faction;
    private static int Troops;

    static ExlField_PirateData()
    {
        ExlData data = ExlDataMgr.PirateData;
        if (data != null)
        {
            data.GetFieldByName("SceneShow", out SceneShow);
            data.GetFieldByName("PirateHead", out PirateHead);
            data.GetFieldByName("CV_ID", out CV_ID);
            data.GetFieldByName("CV_LV", out CV_LV);
            data.GetFieldByName("CV_Command", out CV_Command);
            data.GetFieldByName("CV_HP", out CV_HP);
            data.GetFieldByName("Level1", out Level1);
            data.GetFieldByName("Level2", out Level2);
            data.GetFieldByName("Level3", out Level3);
            List<int> cells = new List<int>();
            int cell;
            while (data.GetFieldByName("Cell_" + (cells.Count + 1), out cell))
            {
                cells.Add(cell);
            }
            Cell = cells.ToArray();
            data.GetFieldByName("WorldName", out WorldName);
            data.GetFieldByName("Name", out Name);
            data.GetFieldByName("Faction", out Faction);
            data.GetFieldByName("Troops", out Troops);
        }
    }

    /// <summary>
    /// The translated world-map name of a pirate's faction; an unknown id gives the id in
    /// brackets.
    /// </summary>
    public static string GetPirateWorldName(int id)
    {
        ExlData data = ExlDataMgr.PirateData;
        ExlRow row = data == null ? null : data.GetRowById(id);
        if (row == null)
        {
            return "[" + id + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(WorldName).ToString());
    }

    private static ExlRow Row(int id)
    {
        ExlData data = ExlDataMgr.PirateData;
        return data == null ? null : data.GetRowById(id);
    }

    /// <summary>
    /// The translated name of a pirate; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetPirateNameByID(int id)
    {
        ExlRow row = Row(id);
        return row == null ? "[" + id + "]" : ExlDataMgr.GetTranslation(row.GetRowField(Name).ToString());
    }

    /// <summary>
    /// The translated name of the faction a pirate belongs to; an unknown id gives the id in
    /// brackets.
    /// </summary>
    public static string GetPirateFactionByID(int id)
    {
        ExlRow row = Row(id);
        return row == null ? "[" + id + "]" : ExlDataMgr.GetTranslation(row.GetRowField(Faction).ToString());
    }

    /// <summary>
    /// The head image path of a pirate; empty for an unknown id.
    /// </summary>
    public static string GetPirateHeadIconByID(int id)
    {
        ExlRow row = Row(id);
        return row == null ? string.Empty : row.GetRowField(PirateHead).ToString();
    }

    /// <summary>
    /// The carrier (a CVData id) a pirate leads; 0 for an unknown id.
    /// </summary>
    public static int GetCVIdByPirateId(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(CV_ID);
    }

    /// <summary>
    /// The level of a pirate's carrier; 0 for an unknown id.
    /// </summary>
    public static int GetCVLvByPirateId(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(CV_LV);
    }

    /// <summary>
    /// The full health of a pirate's carrier at its level; 0 for an unknown id.
    /// </summary>
    public static int GetCVHp(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : ExlField_CVData.GetHpRealValue((int)row.GetRowField(CV_ID), (int)row.GetRowField(CV_LV));
    }

    /// <summary>
    /// The ships a pirate's carrier leads, from Troops ("shipId:count" entries separated by ',',
    /// in grid order from 1); empty for an unknown id.
    /// </summary>
    public static List<S2CGridWarShip> GetCVTroopList(int id)
    {
        List<S2CGridWarShip> ships = new List<S2CGridWarShip>();
        ExlRow row = Row(id);
        string troops = row == null ? string.Empty : row.GetRowField(Troops).ToString();
        string[] entries = troops.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < entries.Length; i++)
        {
            string[] pair = entries[i].Split(':');
            S2CGridWarShip ship = new S2CGridWarShip();
            ship.gridId = i + 1;
            ship.warShipId = int.Parse(pair[0]);
            ship.num = int.Parse(pair[1]);
            ships.Add(ship);
        }
        return ships;
    }
}
