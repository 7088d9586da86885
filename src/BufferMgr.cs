using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's buffs that hold for a time (Game.BufferMgr): the city's shield and the item buffs.
/// </summary>
public class BufferMgr
{
    /// <summary>
    /// The buffs that items gave, by boost id; the buff screen lists them.
    /// </summary>
    public static Dictionary<int, PBBoostsLimitCount> itemUserBuff = new Dictionary<int, PBBoostsLimitCount>();

    public List<PBBoostsLimitCount> BuffList = new List<PBBoostsLimitCount>();

    /// <summary>
    /// True while the city's shield (BuffItemID.CityProtect) holds.
    /// </summary>
    public bool IsMyCityInProtect()
    {
        long now = Game.GetServerTimeSeconds() / 1000;
        foreach (PBBoostsLimitCount buff in BuffList)
        {
            if (buff.id == (int)BuffItemID.CityProtect && now < buff.end_time)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes the player's buffs as the server sent them.
    /// </summary>
    public void Init(List<PBBoostsLimitCount> buffs)
    {
        BuffList = buffs;
        itemUserBuff.Clear();
        foreach (PBBoostsLimitCount buff in buffs)
        {
            itemUserBuff[buff.id] = buff;
        }
    }
}
