/*
 * Loads each table from a TextAsset under Resources/Data the first time its name is asked for,
 * then keeps it in a static dictionary. Every later request, through GetDataByName or a named
 * property, returns the same ExlData instance. The text lookups sit on that cache: Lookup finds a
 * row by key and reads the column named by the current language. GetText, GetMessage and
 * GetTranslation each turn a miss into their own fallback. The language is read again on every
 * lookup, so a change applies without reloading any table.
 */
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
        "AllianceGift", "AllianceGiftLv", "AllianceInfo", "AllianceLimit", "AttackType",
        "BarracksUP", "BaseUP", "BBShipyardUP", "BermudaAward", "Buff", "BuffData", "Building",
        "CCShipyardUP", "Chatroom", "CitySpace", "CitySpaceType", "CVData", "CVLevel", "CVSkill",
        "DDShipyardUP", "Direction", "DockArtiUP", "DockUP", "EmpireQuest", "Event", "EventData",
        "EventInfo", "FactoryUP", "FarmUP", "GameConfig", "Guide", "GuideDetail", "HallofWarUP",
        "Hero", "HeroImage", "HospitalUP", "IntegralData", "Item", "ItemBox", "ItemGroup",
        "ItemInstantCost", "LabImprovedUP", "Mail", "MarchIcon", "MarketplaceUP", "Material",
        "NuclearReactorUP", "OilRigUP", "Pay", "PayReward", "PirateData", "PirateRnd",
        "PlaneLevel", "PowerPlantUP", "RadarUP", "RankReward", "RescouseInfo", "Resources",
        "RoleBoosts", "RoleStats", "Ship", "Skill", "SkillType", "SlotsCount", "Stats",
        "StoreHouseUP", "StrategyId", "StrengthenAcademyUP", "Title", "Troop", "Unlock", "VillaUP",
        "VIPLimit", "WallUP", "WantedByDefault", "WantedPirate", "WarshipLabUP", "WeakGuide",
        "WorldBuilding", "WorldLand", "Buffers", "Language", "LevelupReward", "More", "PtData",
        "QuestArg", "QuestType", "RssData", "SlotsType", "VIPPt"
    };

    /// <summary>
    /// Keyed by the exact name passed in. A table whose asset is missing is stored as null, so
    /// Resources is searched for it only once and every later call also returns null.
    /// </summary>
    private static Dictionary<string, ExlData> tables = new Dictionary<string, ExlData>();

    /// <summary>
    /// The table Resources/Data/name, or null when there is none.
    /// </summary>
    public static ExlData GetDataByName(string name)
    {
        ExlData data;
        if (!tables.TryGetValue(name, out data))
        {
            // UnityEngine.Resources is written out because inside this class the bare name
            // Resources binds to the ExlData property declared below. The as cast gives null both
            // when nothing exists at the path and when the asset there is not a TextAsset.
            TextAsset asset = UnityEngine.Resources.Load("Data/" + name) as TextAsset;
            data = asset == null ? null : new ExlData(asset.text);
            // The entry is stored even when data is null, so a failed load is remembered rather
            // than retried.
            tables[name] = data;
        }
        return data;
    }

    /// <summary>
    /// Each property forwards a literal name to GetDataByName. Renaming an asset means changing
    /// that literal, and a wrong literal yields null rather than an error.
    /// </summary>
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

    public static ExlData AllianceLimit
    {
        get { return GetDataByName("AllianceLimit"); }
    }

    public static ExlData AttackType
    {
        get { return GetDataByName("AttackType"); }
    }

    public static ExlData BaseUP
    {
        get { return GetDataByName("BaseUP"); }
    }

    public static ExlData BBShipyardUP
    {
        get { return GetDataByName("BBShipyardUP"); }
    }

    public static ExlData BermudaAward
    {
        get { return GetDataByName("BermudaAward"); }
    }

    public static ExlData Buff
    {
        get { return GetDataByName("Buff"); }
    }

    public static ExlData Building
    {
        get { return GetDataByName("Building"); }
    }

    public static ExlData CCShipyardUP
    {
        get { return GetDataByName("CCShipyardUP"); }
    }

    public static ExlData CitySpace
    {
        get { return GetDataByName("CitySpace"); }
    }

    public static ExlData CitySpaceType
    {
        get { return GetDataByName("CitySpaceType"); }
    }

    public static ExlData CVData
    {
        get { return GetDataByName("CVData"); }
    }

    public static ExlData CVSkill
    {
        get { return GetDataByName("CVSkill"); }
    }

    public static ExlData DDShipyardUP
    {
        get { return GetDataByName("DDShipyardUP"); }
    }

    public static ExlData DockArtiUP
    {
        get { return GetDataByName("DockArtiUP"); }
    }

    public static ExlData DockUP
    {
        get { return GetDataByName("DockUP"); }
    }

    public static ExlData EmpireQuest
    {
        get { return GetDataByName("EmpireQuest"); }
    }

    public static ExlData Event
    {
        get { return GetDataByName("Event"); }
    }

    public static ExlData EventData
    {
        get { return GetDataByName("EventData"); }
    }

    public static ExlData FactoryUP
    {
        get { return GetDataByName("FactoryUP"); }
    }

    public static ExlData GameConfig
    {
        get { return GetDataByName("GameConfig"); }
    }

    public static ExlData Guide
    {
        get { return GetDataByName("Guide"); }
    }

    public static ExlData GuideDetail
    {
        get { return GetDataByName("GuideDetail"); }
    }

    public static ExlData HallofWarUP
    {
        get { return GetDataByName("HallofWarUP"); }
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

    public static ExlData ItemBox
    {
        get { return GetDataByName("ItemBox"); }
    }

    public static ExlData ItemGroup
    {
        get { return GetDataByName("ItemGroup"); }
    }

    public static ExlData LabImprovedUP
    {
        get { return GetDataByName("LabImprovedUP"); }
    }

    public static ExlData LevelupReward
    {
        get { return GetDataByName("LevelupReward"); }
    }

    public static ExlData MarchIcon
    {
        get { return GetDataByName("MarchIcon"); }
    }

    public static ExlData Material
    {
        get { return GetDataByName("Material"); }
    }

    public static ExlData More
    {
        get { return GetDataByName("More"); }
    }

    public static ExlData NuclearReactorUP
    {
        get { return GetDataByName("NuclearReactorUP"); }
    }

    public static ExlData OilRigUP
    {
        get { return GetDataByName("OilRigUP"); }
    }

    public static ExlData Pay
    {
        get { return GetDataByName("Pay"); }
    }

    public static ExlData PayReward
    {
        get { return GetDataByName("PayReward"); }
    }

    public static ExlData PirateData
    {
        get { return GetDataByName("PirateData"); }
    }

    public static ExlData PlaneLevel
    {
        get { return GetDataByName("PlaneLevel"); }
    }

    public static ExlData PowerPlantUP
    {
        get { return GetDataByName("PowerPlantUP"); }
    }

    public static ExlData QuestArg
    {
        get { return GetDataByName("QuestArg"); }
    }

    public static ExlData QuestType
    {
        get { return GetDataByName("QuestType"); }
    }

    public static ExlData RadarUP
    {
        get { return GetDataByName("RadarUP"); }
    }

    public static ExlData RankReward
    {
        get { return GetDataByName("RankReward"); }
    }

    /// <summary>
    /// The literal matches its TableNames entry letter for letter; any other spelling finds no
    /// asset and returns null.
    /// </summary>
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

    public static ExlData RoleStats
    {
        get { return GetDataByName("RoleStats"); }
    }

    public static ExlData Ship
    {
        get { return GetDataByName("Ship"); }
    }

    public static ExlData Skill
    {
        get { return GetDataByName("Skill"); }
    }

    public static ExlData SkillType
    {
        get { return GetDataByName("SkillType"); }
    }

    public static ExlData SlotsCount
    {
        get { return GetDataByName("SlotsCount"); }
    }

    public static ExlData Stats
    {
        get { return GetDataByName("Stats"); }
    }

    public static ExlData StoreHouseUP
    {
        get { return GetDataByName("StoreHouseUP"); }
    }

    public static ExlData Title
    {
        get { return GetDataByName("Title"); }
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

    public static ExlData VIPPt
    {
        get { return GetDataByName("VIPPt"); }
    }

    public static ExlData WeakGuide
    {
        get { return GetDataByName("WeakGuide"); }
    }

    public static ExlData WorldBuilding
    {
        get { return GetDataByName("WorldBuilding"); }
    }

    public static ExlData WorldLand
    {
        get { return GetDataByName("WorldLand"); }
    }

    /// <summary>
    /// The watch tower is the radar (building 4): its levels are the rows of RadarUP.
    /// </summary>
    public static ExlData WatchTowerUP
    {
        // Uses the RadarUP cache entry, so it returns the very same ExlData object as the RadarUP
        // property.
        get { return GetDataByName("RadarUP"); }
    }

    /// <summary>
    /// The text of an id; a missing id shows as the id in brackets, so a gap shows on screen.
    /// </summary>
    public static string GetText(int id)
    {
        // The lookup misses when the Text table, the row or the language column is absent; then id
        // 305 renders as "[305]". The id is passed as its decimal string because rows are looked
        // up by string key.
        return Lookup("Text", id.ToString()) ?? "[" + id + "]";
    }

    /// <summary>
    /// The text of one of the client's own notices (Message table); a missing id shows as the id in
    /// brackets.
    /// </summary>
    public static string GetMessage(int id)
    {
        // Message is not listed in TableNames, yet it still loads through the same cache on the
        // first call here.
        return Lookup("Message", id.ToString()) ?? "[" + id + "]";
    }

    /// <summary>
    /// The text of a translation key. A text that is no key (a number from a value column, such
    /// as an upgrade table's Info_1 of "1500", or a text already translated) comes back as it is.
    /// </summary>
    public static string GetTranslation(string key)
    {
        // Example: GetTranslation("1500") finds no row and returns "1500" unchanged, so value
        // cells can be passed through without checking them first.
        return Lookup("Translation", key) ?? key;
    }

    /// <summary>
    /// The text of a key in the column of the current language; null when the table has no such key.
    /// </summary>
    private static string Lookup(string table, string key)
    {
        // Returns null on any of three misses: no table, no row for the key, or no column for the
        // current language. Each caller picks its own fallback.
        ExlData data = GetDataByName(table);
        int column;
        ExlRow row = data == null ? null : data.GetRowByKey(key);
        // The column is looked up only after a row is found, so a missing key never reads the
        // language setting at all.
        if (row != null && data.GetFieldByName(Singleton<GameTexts>.Instance.Language, out column))
        {
            // The cell is turned into text with ToString, whatever type GetRowField returns.
            return row.GetRowField(column).ToString();
        }
        return null;
    }
}
