/// <summary>
/// The march direction table (Resources/Data/Direction.txt): one row an angle range in degrees
/// (0 to the right, counter-clockwise, AngleMin to AngleMax), whether a unit going that way is
/// drawn mirrored (Rotation 1: facing left) and the name of the pose drawn for it (Res).
/// </summary>
public class ExlField_Direction
{
    private static int AngleMin;
    private static int AngleMax;
    private static int Rotation;
    private static int Res;

    static ExlField_Direction()
    {
        ExlData data = ExlDataMgr.GetDataByName("Direction");
        if (data != null)
        {
            data.GetFieldByName("AngleMin", out AngleMin);
            data.GetFieldByName("AngleMax", out AngleMax);
            data.GetFieldByName("Rotation", out Rotation);
            data.GetFieldByName("Res", out Res);
        }
    }

    /// <summary>
    /// The first row whose range holds the angle, or null.
    /// </summary>
    private static ExlRow Row(float angle)
    {
        ExlData data = ExlDataMgr.GetDataByName("Direction");
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if (angle >= (int)row.GetRowField(AngleMin) && angle <= (int)row.GetRowField(AngleMax))
            {
                return row;
            }
        }
        return null;
    }

    /// <summary>
    /// True when a unit moving at this angle is drawn mirrored (facing left).
    /// </summary>
    public static bool GetRotation(float angle)
    {
        ExlRow row = Row(angle);
        return row != null && (int)row.GetRowField(Rotation) == 1;
    }

    /// <summary>
    /// The prefab of a moving unit: Prefabs/WorldAnimation/{Pirate|Player}/{animation}_{pose}_{size},
    /// the pose from the angle's row and the fleet size 1 to 3 from the level (1-7, 8-14, 15 and
    /// above), e.g. Prefabs/WorldAnimation/Pirate/Xingjun_Side_2 for a level 10 pirate going right.
    /// </summary>
    public static string GetAnimationRes(float angle, WorldAnimationEnum animation, int level, bool isPirate)
    {
        ExlRow row = Row(angle);
        string pose = row == null ? "Side" : row.GetRowField(Res).ToString();
        int size = level <= 7 ? 1 : (level <= 14 ? 2 : 3);
        return "Prefabs/WorldAnimation/" + (isPirate ? "Pirate" : "Player") + "/" + animation + "_" + pose + "_" + size;
    }
}
