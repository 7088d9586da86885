using UnityEngine;

/// <summary>
/// The language of the texts, and the translation keys of the loading steps.
/// </summary>
public class GameTexts : Singleton<GameTexts>
{
    public const string ConnectServer = "ConnectServer";
    public const string InitGame = "InitGame";

    public static bool InitedTranslation;

    public string Language = "English";

    /// <summary>
    /// True when the translation table has a column for the language.
    /// </summary>
    public bool IsExistsLanguage;

    /// <summary>
    /// An empty language takes the one saved in SystemLanguage.
    /// </summary>
    public void Init(string language)
    {
        if (string.IsNullOrEmpty(language))
        {
            language = PlayerPrefs.GetString("SystemLanguage");
        }
        Language = language;
        int column;
        ExlData translation = ExlDataMgr.GetDataByName("Translation");
        IsExistsLanguage = translation != null && translation.GetFieldByName(language, out column);
        InitedTranslation = true;
    }
}
