using UnityEngine;

/// <summary>
/// The world wonder window: the alliance that holds the wonder and the honorary titles its
/// leader gives out (one row each from RowTemplate: Icon texture, Name label), from the Title
/// table in its Array order. Opener is the map popup the window was opened from.
/// </summary>
public class WorldWonder : MonoBehaviour
{
    public UILabel AllianceLab;
    public UIGrid TitleGrid;
    public GameObject RowTemplate;
    public GameObject Opener;

    private string allianceName = string.Empty;

    /// <summary>The holding alliance's name; empty while nobody holds the wonder.</summary>
    public string AllianceName
    {
        get { return allianceName; }
        set
        {
            allianceName = value ?? string.Empty;
            if (AllianceLab != null) AllianceLab.text = allianceName;
        }
    }

    public void InitRoleTitlePanel(GameObject opener)
    {
        Opener = opener;
        if (TitleGrid == null || RowTemplate == null) return;
        NGUITools.ClearChildren(TitleGrid.transform);
        ExlData data = ExlDataMgr.Title;
        System.Collections.Generic.List<ExlRow> rows = new System.Collections.Generic.List<ExlRow>();
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if (row != null) rows.Add(row);
        }
        rows.Sort((a, b) => SortKey(a).CompareTo(SortKey(b)));
        for (int i = 0; i < rows.Count; i++)
        {
            GameObject go = NGUITools.AddChild(TitleGrid.gameObject, RowTemplate);
            go.SetActive(true);
            go.name = "Title" + string.Format("{0:d2}", i);
            Transform name = go.transform.Find("Name");
            if (name != null) name.GetComponent<UILabel>().text = ExlDataMgr.GetTranslation(rows[i].GetRowField(ExlField_Title.TitleName).ToString());
            Transform icon = go.transform.Find("Icon");
            if (icon != null) icon.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture(rows[i].GetRowField(ExlField_Title.Res).ToString());
        }
        TitleGrid.Reposition();
    }

    private static double SortKey(ExlRow row)
    {
        double key;
        return double.TryParse(row.GetRowField(ExlField_Title.Array).ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out key) ? key : 0;
    }
}
