using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The data tables in Resources/Data, each loaded once, and the text lookups. A text or
/// translation that a table lacks shows as its id in brackets.
/// </summary>
public class ExlDataMgr
{
    /// <summary>
    /// The tables that the data load reads before login.
    /// </summary>
    public static string[] TableNames =
    {
        "Text", "Translation", "LoadingTips", "AirPlane", "AirPlaneMake", "AllianceBuff",
        "AllianceGift", "AllianceInfo", "AllianceLimit", "BermudaAward", "Building", "CVData",
        "CVLevel", "CVSkill", "Direction", "EmpireQuest", "Event", "EventInfo", "Hero", "HeroImage",
        "IntegralData", "Item", "ItemGroup", "MarchIcon", "Material", "PirateData", "PirateRnd",
        "RankReward", "RescouseInfo", "Resources", "RoleBoosts", "RoleStats", "Ship", "SkillType",
        "SlotsCount", "Stats", "Troop", "Unlock", "VIPLimit", "WantedPirate"
    };

    private static Dictionary<string, ExlData> tables = new Dictionary<string, ExlData>();

    /// <summary>
    /// The table Resources/Data/name, or null when there is none.
    /// </summary>
    public static ExlData GetDataByName(string name)
    {
        ExlData data;
        if (!tables.TryGetValue(name, out data))
        {
            TextAsset asset = UnityEngine.Resources.Load("Data/" + name) as TextAsset;
            data = asset == null ? null : new ExlData(asset.text);
            tables[name] = data;
        }
        return data;
    }

    public static ExlData AirPlane
    {
        get { return GetDataByName("AirPlane"); }
    }

    public static ExlData AirPlaneMake
    {
        get { return GetDataByName("AirPlaneMake"); }
    }

    public static ExlData AllianceGift
    {
        get { return GetDataByName("AllianceGift"); }
    }

    public static ExlData BermudaAward
    {
        get { return GetDataByName("BermudaAward"); }
    }

    public static ExlData Building
    {
        get { return GetDataByName("Building"); }
    }

    public static ExlData CVData
    {
        get { return GetDataByName("CVData"); }
    }

    public static ExlData CVSkill
    {
        get { return GetDataByName("CVSkill"); }
    }

    public static ExlData EmpireQuest
    {
        get { return GetDataByName("EmpireQuest"); }
    }

    public static ExlData Event
    {
        get { return GetDataByName("Event"); }
    }

    public static ExlData HeroImage
    {
        get { return GetDataByName("HeroImage"); }
    }

    public static ExlData IntegralData
    {
        get { return GetDataByName("IntegralData"); }
    }

    public static ExlData Item
    {
        get { return GetDataByName("Item"); }
    }

    public static ExlData ItemGroup
    {
        get { return GetDataByName("ItemGroup"); }
    }

    public static ExlData MarchIcon
    {
        get { return GetDataByName("MarchIcon"); }
    }

    public static ExlData Material
    {
        get { return GetDataByName("Material"); }
    }

    public static ExlData PirateData
    {
        get { return GetDataByName("PirateData"); }
    }

    public static ExlData RankReward
    {
        get { return GetDataByName("RankReward"); }
    }

    public static ExlData RescouseInfo
    {
        get { return GetDataByName("RescouseInfo"); }
    }

    public static ExlData Resources
    {
        get { return GetDataByName("Resources"); }
    }

    public static ExlData RoleBoosts
    {
        get { return GetDataByName("RoleBoosts"); }
    }

    public static ExlData Ship
    {
        get { return GetDataByName("Ship"); }
    }

    public static ExlData SlotsCount
    {
        get { return GetDataByName("SlotsCount"); }
    }

    public static ExlData Troop
    {
        get { return GetDataByName("Troop"); }
    }

    public static ExlData Unlock
    {
        get { return GetDataByName("Unlock"); }
    }

    public static ExlData VIPLimit
    {
        get { return GetDataByName("VIPLimit"); }
    }

    public static string GetText(int id)
    {
        return Lookup("Text", id.ToString());
    }

    public static string GetTranslation(string key)
    {
        return Lookup("Translation", key);
    }

    /// <summary>
    /// The text of a key in the column of the current language.
    /// </summary>
    private static string Lookup(string table, string key)
    {
        ExlData data = GetDataByName(table);
        int column;
        ExlRow row = data == null ? null : data.GetRowByKey(key);
        if (row != null && data.GetFieldByName(Singleton<GameTexts>.Instance.Language, out column))
        {
            return row.GetRowField(column).ToString();
        }
        return "[" + key + "]";
    }
}
