/*
 * Loads the loading-tips table once and serves tip texts from it. It returns either one random row
 * for the rotating label or every row whose minimum level is met by the CV base building. The
 * static column indices are filled by InitTipsText and must be set before either query runs.
 */
using System;
using System.Collections.Generic;
using GameData;
using UnityEngine;


/// <summary>
/// 进度条显示的提示文本
/// </summary>
public class LoginTipsText : Singleton<LoginTipsText>
{
    private ExlData loginTipsText;


    /// <summary>
    /// Column indices, resolved by name from the loaded table and later passed to GetRowField.
    /// </summary>
    public static int TipID;
    public static int Text;
    public static int CVLevel_Min;
    public static ExlData Exl_LoginTipsText
    {
        get
        {
            return instance.loginTipsText;
        }
    }
    /// <summary>
    /// 初始化Exl数据
    /// </summary>
    public void InitTipsText()
    {
        loginTipsText = InitExldata("Data/LoadingTips");
        // A missing asset leaves the indices unchanged, and the data bundle is unloaded either
        // way.
        if (loginTipsText != null)
        {
            loginTipsText.GetFieldByName("TipID", out TipID);
            loginTipsText.GetFieldByName("Text", out Text);
            loginTipsText.GetFieldByName("CVLevel_Min", out CVLevel_Min);
        }
        Singleton<GameDataLoader_bw>.Instance.UnloadDataBundle();
    }

    public string RandomText()
    {
        // Row ids are taken as 1 through the row count. With 10 rows, max is 11, and
        // Random.Range's exclusive upper bound yields 1 to 10. A missing row falls back to text
        // 10008.
        int max = loginTipsText.GetRowCount() + 1;
        int num = UnityEngine.Random.Range(1, max);
        if (loginTipsText.GetRowById(num) != null)
        {
            return ExlDataMgr.GetTranslation(loginTipsText.GetRowById(num).GetRowField(Text).ToString());
        }
        return ExlDataMgr.GetText(10008);
    }
    public List<string> GetTipsByLevel()
    {
        ExlRow row;
        int max = loginTipsText.GetRowCount() + 1;
        List<string> textlist = new List<string>();
        for (int i = 1; i < max; i++)
        {
            row = loginTipsText.GetRowById(i);
            // int.Parse throws if a row's level field is not an integer. Rows whose minimum is
            // above the building level are left out.
            if (row != null && int.Parse(row.GetRowField(CVLevel_Min).ToString()) <= Game.CityMgr.BuildLevel(BuildingType.CVBase))
            {
                textlist.Add(ExlDataMgr.GetTranslation(row.GetRowField(Text).ToString()));
            }
        }
        return textlist;
    }
    /// <summary>
    /// 通过文件名初始化Exl
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private ExlData InitExldata(string name)
    {
        ExlDataAsset exldata = Singleton<GameDataLoader_bw>.Instance.Load(name) as ExlDataAsset;
        if (exldata != null)
        {
            return exldata.GetExlData();
        }
        return null;
    }
}
