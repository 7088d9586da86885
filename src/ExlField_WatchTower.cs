/// <summary>
/// Column numbers of the watch tower's upgrade table (the radar's, Resources/Data/RadarUP.txt, one
/// row a level): ID the level (the table's first column), the extra text of the level from which
/// it shows more of an incoming march ("0" none) and the info text of a level ("0" none).
/// </summary>
public class ExlField_WatchTower
{
    public static int ID;
    public static int Extra;
    public static int InfoText;

    static ExlField_WatchTower()
    {
        ExlData data = ExlDataMgr.WatchTowerUP;
        if (data != null)
        {
            data.GetFieldByName("Level", out ID);
            data.GetFieldByName("Extra", out Extra);
            data.GetFieldByName("InfoText", out InfoText);
        }
    }
}
