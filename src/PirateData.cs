/*
 * Plain container for one pirate's map point, level, count and timing values.
 */
using UnityEngine;

public class PirateData
{
    public int PointX;
    public int PointY;
    public short Level;
    public short num;
    public int DayTime;
    public int StrongholdLevel;
}
