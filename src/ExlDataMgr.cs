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
    public static string[] TableNames = { "Text", "Translation", "LoadingTips" };

    private static Dictionary<string, ExlData> tables = new Dictionary<string, ExlData>();

    /// <summary>
    /// The table Resources/Data/name, or null when there is none.
    /// </summary>
    public static ExlData GetDataByName(string name)
    {
        ExlData data;
        if (!tables.TryGetValue(name, out data))
        {
            TextAsset asset = Resources.Load("Data/" + name) as TextAsset;
            data = asset == null ? null : new ExlData(asset.text);
            tables[name] = data;
        }
        return data;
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
