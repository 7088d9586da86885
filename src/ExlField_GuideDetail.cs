/// <summary>
/// Column numbers of the beginner guide step table (Resources/Data/GuideDetail.txt) and its
/// lookups: one row a step (ID), the guide it belongs to (Guide) and the step after it (Next, -1
/// the last), what the step does (DetailType) with its arguments (Param_1, often the name of the
/// object it points at, and Param_2), whether it blocks other input (Block 1), its delay in
/// seconds, the highlight's size (Xscale, Yscale in hundreds of pixels; 0 or -1 none) and effect
/// (EffectNum), the speaker's image (BodyRes), title and text (a translation key) with the text's
/// height (TextPositionY), and the sounds at its start and end.
/// </summary>
public class ExlField_GuideDetail
{
    public static int ID;
    public static int Guide;
    public static int Next;
    public static int DetailType;
    public static int Param_1;
    public static int Param_2;
    public static int Block;
    public static int Delay;
    public static int Xscale;
    public static int Yscale;
    public static int EffectNum;
    public static int BodyRes;
    public static int Title;
    public static int Text;
    public static int TextPositionY;
    public static int StartSound;
    public static int OverSound;

    static ExlField_GuideDetail()
    {
        ExlData data = ExlDataMgr.GuideDetail;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Guide", out Guide);
            data.GetFieldByName("Next", out Next);
            data.GetFieldByName("DetailType", out DetailType);
            data.GetFieldByName("Param_1", out Param_1);
            data.GetFieldByName("Param_2", out Param_2);
            data.GetFieldByName("Block", out Block);
            data.GetFieldByName("Delay", out Delay);
            data.GetFieldByName("Xscale", out Xscale);
            data.GetFieldByName("Yscale", out Yscale);
            data.GetFieldByName("EffectNum", out EffectNum);
            data.GetFieldByName("BodyRes", out BodyRes);
            data.GetFieldByName("Title", out Title);
            data.GetFieldByName("Text", out Text);
            data.GetFieldByName("TextPositionY", out TextPositionY);
            data.GetFieldByName("StartSound", out StartSound);
            data.GetFieldByName("OverSound", out OverSound);
        }
    }

    /// <summary>
    /// The first step of a guide (the lowest step id of it); 0 when the guide has none.
    /// </summary>
    public static int getFristGuideDetail(int guide)
    {
        int first = 0;
        ExlData data = ExlDataMgr.GuideDetail;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            int id = (int)row.GetRowField(ID);
            if ((int)row.GetRowField(Guide) == guide && (first == 0 || id < first))
            {
                first = id;
            }
        }
        return first;
    }

    /// <summary>
    /// The last step of a guide (its step whose Next is -1); 0 when the guide has none.
    /// </summary>
    public static int getLastGuideDetail(int guide)
    {
        ExlData data = ExlDataMgr.GuideDetail;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(Guide) == guide && (int)row.GetRowField(Next) == -1)
            {
                return (int)row.GetRowField(ID);
            }
        }
        return 0;
    }

    /// <summary>
    /// The name of the object a step points at (its Param_1); empty for an unknown step.
    /// </summary>
    public static string GetBtnsByID(int id)
    {
        ExlData data = ExlDataMgr.GuideDetail;
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? string.Empty : row.GetRowField(Param_1).ToString();
    }
}
