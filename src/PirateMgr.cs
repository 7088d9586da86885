using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pirates on the world map (Game.PirateMgr).
/// </summary>
public class PirateMgr
{
    /// <summary>
    /// The map layer that pirate lines and fleets are drawn under; null while no map is shown.
    /// </summary>
    public GameObject myParent;

    /// <summary>
    /// Pirate data by point, under the key "Pirate" + x + y.
    /// </summary>
    private Dictionary<string, PirateData> pirates = new Dictionary<string, PirateData>();

    /// <summary>
    /// Keeps the level and fleet count of the pirate at (x, y), replacing what was kept there.
    /// </summary>
    public void SavePirateInfo(int x, int y, int level, int num)
    {
        PirateData data = new PirateData();
        data.PointX = x;
        data.PointY = y;
        data.Level = (short)level;
        data.num = (short)num;
        pirates["Pirate" + x + y] = data;
    }
}
