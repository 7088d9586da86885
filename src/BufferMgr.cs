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
        long now = Game.GetServerTimeMs() / 1000;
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
    /// True while a buff with the boost's id holds (its end time not passed).
    /// </summary>
    public bool IsContainsBuff(BoostsEnum boost)
    {
        long now = Game.GetServerTimeMs() / 1000;
        foreach (PBBoostsLimitCount buff in BuffList)
        {
            if (buff.id == (int)boost && now < buff.end_time)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The player's buff with the boost id that came from the source (ITEM_USE: the buffs that
    /// items gave); null when there is none.
    /// </summary>
    public static PBBoostsLimitCount GetBufferByID(int boostId, BufferEnums source)
    {
        PBBoostsLimitCount buff = null;
        if (source == BufferEnums.ITEM_USE)
        {
            itemUserBuff.TryGetValue(boostId, out buff);
        }
        return buff;
    }

    /// <summary>
    /// True when the boost list shows the boost: the Buff table row whose BoostsID is the boost
    /// has IfShow 1. False for a boost the table does not know.
    /// </summary>
    public static bool GetIfShowByBoostsID(int boostId)
    {
        ExlData data = ExlDataMgr.Buff;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(ExlField_Buff.BoostsID) == boostId)
            {
                return (int)row.GetRowField(ExlField_Buff.IfShow) == 1;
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
