using UnityEngine;

/// <summary>
/// Column numbers of the carrier table (Resources/Data/CVData.txt) and the carrier lookups:
/// the name, description and special translation keys, the quality (1 white to 5 gold), the
/// country (its banner), head and body images, the image id, the health, command, defence,
/// speed, cargo and gathering at level 1 (CV_HP, Command, CVDef, Speed, Cargo, Gather) with what
/// each further level adds (the _Up columns) and the scale each bar is drawn against (the _Z
/// columns), up to three boosts of its own (SpecialBoostID_n a RoleBoosts id, -1 none,
/// SpecialBoostVal_n its value), how it is got (BuyWay: 1 for gold, 2 by payment, 0 from pieces
/// only; Price the gold price, Goods_ID the store product, GetNum how many claims there are and
/// BaseLevel the base level each claim needs, comma-separated), the pieces that build it
/// (CVPieceID, CVPieceNum) and the gold it sells for (CVSale).
/// </summary>
public class ExlField_CVData
{
    public static int CVName;
    public static int CVQuality;
    public static int HeadRes;
    public static int BodyRes;

    public static int SpecialBoostID_1;
    public static int SpecialBoostID_2;
    public static int SpecialBoostID_3;
    public static int SpecialBoostVal_1;
    public static int SpecialBoostVal_2;
    public static int SpecialBoostVal_3;
    public static int CVDescription;
    public static int CVSpecial;
    public static int CVCountry;
    public static int CVImageID;
    public static int CVSale;
    public static int CV_HP_Z;
    public static int CVDef_Z;
    public static int Speed_Z;
    public static int Command_Z;
    public static int Cargo_Z;
    public static int Gather_Z;
    public static int BuyWay;
    public static int Goods_ID;
    public static int GetNum;
    public static int BaseLevel;
    public static int CVPieceID;
    public static int CVPieceNum;

    private static int CV_HP;
    private static int CV_HP_Up;
    private static int Command;
    private static int Command_Up;
    private static int CVDef;
    private static int CVDef_Up;
    private static int Speed;
    private static int Speed_Up;
    private static int Cargo;
    private static int Cargo_Up;
    private static int Gather;
    private static int Gather_Up;
    private static int Price;

    static ExlField_CVData()
    {
        ExlData data = ExlDataMgr.CVData;
        if (data != null)
        {
            data.GetFieldByName("CVDescription", out CVDescription);
            data.GetFieldByName("CVSpecial", out CVSpecial);
            data.GetFieldByName("CVCountry", out CVCountry);
            data.GetFieldByName("CVImageID", out CVImageID);
            data.GetFieldByName("CVSale", out CVSale);
            data.GetFieldByName("CV_HP_Z", out CV_HP_Z);
            data.GetFieldByName("CVDef_Z", out CVDef_Z);
            data.GetFieldByName("Speed_Z", out Speed_Z);
            data.GetFieldByName("Command_Z", out Command_Z);
            data.GetFieldByName("Cargo_Z", out Cargo_Z);
            data.GetFieldByName("Gather_Z", out Gather_Z);
            data.GetFieldByName("BuyWay", out BuyWay);
            data.GetFieldByName("Goods_ID", out Goods_ID);
            data.GetFieldByName("GetNum", out GetNum);
            data.GetFieldByName("BaseLevel", out BaseLevel);
            data.GetFieldByName("CVPieceID", out CVPieceID);
            data.GetFieldByName("CVPieceNum", out CVPieceNum);
            data.GetFieldByName("CVName", out CVName);
            data.GetFieldByName("CVQuality", out CVQuality);
            data.GetFieldByName("HeadRes", out HeadRes);
            data.GetFieldByName("BodyRes", out BodyRes);
            data.GetFieldByName("CV_HP", out CV_HP);
            data.GetFieldByName("CV_HP_Up", out CV_HP_Up);
            data.GetFieldByName("Command", out Command);
            data.GetFieldByName("Command_Up", out Command_Up);
            data.GetFieldByName("SpecialBoostID_1", out SpecialBoostID_1);
            data.GetFieldByName("SpecialBoostID_2", out SpecialBoostID_2);
            data.GetFieldByName("SpecialBoostID_3", out SpecialBoostID_3);
            data.GetFieldByName("SpecialBoostVal_1", out SpecialBoostVal_1);
            data.GetFieldByName("SpecialBoostVal_2", out SpecialBoostVal_2);
            data.GetFieldByName("SpecialBoostVal_3", out SpecialBoostVal_3);
            data.GetFieldByName("CVDef", out CVDef);
            data.GetFieldByName("CVDef_Up", out CVDef_Up);
            data.GetFieldByName("Speed", out Speed);
            data.GetFieldByName("Speed_Up", out Speed_Up);
            data.GetFieldByName("Cargo", out Cargo);
            data.GetFieldByName("Cargo_Up", out Cargo_Up);
            data.GetFieldByName("Gather", out Gather);
            data.GetFieldByName("Gather_Up", out Gather_Up);
            data.GetFieldByName("Price", out Price);
        }
    }

    private static ExlRow Row(int id)
    {
        ExlData data = ExlDataMgr.CVData;
        return data == null ? null : data.GetRowById(id);
    }

    /// <summary>
    /// The translated name of a carrier; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetName(int id)
    {
        ExlRow row = Row(id);
        if (row == null)
        {
            return "[" + id + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(CVName).ToString());
    }

    /// <summary>
    /// The quality of a carrier; 0 for an unknown id.
    /// </summary>
    public static int GetQuality(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(CVQuality);
    }

    /// <summary>
    /// The full health of a carrier at a level: CV_HP + CV_HP_Up * (level - 1), e.g. 1200 and 60
    /// give 1440 at level 5; 0 for an unknown id.
    /// </summary>
    public static int GetHpRealValue(int id, int level)
    {
        ExlRow row = Row(id);
        if (row == null)
        {
            return 0;
        }
        return (int)row.GetRowField(CV_HP) + (int)row.GetRowField(CV_HP_Up) * (level - 1);
    }

    /// <summary>
    /// The command of a carrier at a level (how many ships it leads): Command + Command_Up *
    /// (level - 1); 0 for an unknown id.
    /// </summary>
    public static int GetCommandRealValue(int id, int level)
    {
        ExlRow row = Row(id);
        if (row == null)
        {
            return 0;
        }
        return (int)row.GetRowField(Command) + (int)row.GetRowField(Command_Up) * (level - 1);
    }

    /// <summary>
    /// What a carrier's own boosts add to a boost (a RoleBoosts id); 0 when it has none of it.
    /// </summary>
    public static int GetAddBuffer(int id, int boostId)
    {
        ExlRow row = Row(id);
        int value = 0;
        int[] ids = { SpecialBoostID_1, SpecialBoostID_2, SpecialBoostID_3 };
        int[] values = { SpecialBoostVal_1, SpecialBoostVal_2, SpecialBoostVal_3 };
        for (int i = 0; row != null && i < ids.Length; i++)
        {
            if ((int)row.GetRowField(ids[i]) == boostId)
            {
                value += (int)row.GetRowField(values[i]);
            }
        }
        return value;
    }

    private static int Grow(int id, int level, int baseColumn, int upColumn)
    {
        ExlRow row = Row(id);
        if (row == null)
        {
            return 0;
        }
        return (int)row.GetRowField(baseColumn) + (int)row.GetRowField(upColumn) * (level - 1);
    }

    /// <summary>
    /// The defence of a carrier at a level: CVDef + CVDef_Up * (level - 1); 0 for an unknown id.
    /// </summary>
    public static int GetDefRealValue(int id, int level)
    {
        return Grow(id, level, CVDef, CVDef_Up);
    }

    /// <summary>
    /// The march speed of a carrier at a level: Speed + Speed_Up * (level - 1); 0 for an unknown
    /// id.
    /// </summary>
    public static int GetSpeedRealValue(int id, int level)
    {
        return Grow(id, level, Speed, Speed_Up);
    }

    /// <summary>
    /// The cargo of a carrier at a level: Cargo + Cargo_Up * (level - 1); 0 for an unknown id.
    /// </summary>
    public static int GetLoadRealValue(int id, int level)
    {
        return Grow(id, level, Cargo, Cargo_Up);
    }

    /// <summary>
    /// The gathering speed of a carrier at a level: Gather + Gather_Up * (level - 1); 0 for an
    /// unknown id.
    /// </summary>
    public static int GetGatherRealValue(int id, int level)
    {
        return Grow(id, level, Gather, Gather_Up);
    }

    /// <summary>
    /// The head image path of a carrier; empty for an unknown id.
    /// </summary>
    public static string GetHeadRes(int id)
    {
        ExlRow row = Row(id);
        return row == null ? string.Empty : row.GetRowField(HeadRes).ToString();
    }

    /// <summary>
    /// The full-body image path of a carrier; empty for an unknown id.
    /// </summary>
    public static string GetBodyRes(int id)
    {
        ExlRow row = Row(id);
        return row == null ? string.Empty : row.GetRowField(BodyRes).ToString();
    }

    /// <summary>
    /// The banner image of a country (Textures/CountryBanner/id).
    /// </summary>
    public static Texture GetCountryBanner(int countryId)
    {
        return GameAssetCache.LoadTexture("Textures/CountryBanner/" + countryId);
    }

    /// <summary>
    /// How a carrier is got (1 for gold, 2 by payment, 0 from pieces only); -1 for an unknown id.
    /// </summary>
    public static int GetCvBuyWay(int id)
    {
        ExlRow row = Row(id);
        return row == null ? -1 : (int)row.GetRowField(BuyWay);
    }

    /// <summary>
    /// The store product that buys a carrier; empty for an unknown id.
    /// </summary>
    public static string GetPayIDbyCVID(int id)
    {
        ExlRow row = Row(id);
        return row == null ? string.Empty : row.GetRowField(Goods_ID).ToString();
    }

    /// <summary>
    /// The gold a claim of a carrier costs; 0 for an unknown id.
    /// </summary>
    public static int GetReceiveCVPriceGold(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(Price);
    }

    /// <summary>
    /// The price of a claim of a carrier as shown on its button, thousands separated (12000 gives
    /// "12,000").
    /// </summary>
    public static string GetReceiveCVPrice(int id)
    {
        return GameCoinUtil.ToQianFenHaoString(GetReceiveCVPriceGold(id));
    }
}
