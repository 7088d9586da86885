using UnityEngine;

/// <summary>
/// The honorary title window. It keeps the two read-only popups (title without holder, title with
/// holder) that a slot fills and shows, and the assign dialog the title-1 holder opens on a slot.
/// </summary>
public class MiracleNameUI : MonoBehaviour
{
    public static MiracleNameUI Single;

    public MiracleChangeInfo noPlayerInfo;
    public MiracleChangeInfo PlayerInfo;

    /// <summary>The assign dialog: title name and text, and the input for the holder's name.</summary>
    public GameObject ChangeNamePanel;
    public UILabel ChangeTitleName;
    public UILabel ChangeTitleInfo;
    public UIInput ChangeNameInput;

    /// <summary>The title slots (MiracleSinglePre), one a Title row in its Array order, made from SlotTemplate.</summary>
    public UIGrid TitleGrid;
    public GameObject SlotTemplate;

    private MiracleSingInfo changing;

    void Awake()
    {
        Single = this;
    }

    /// <summary>
    /// Lays out one slot a title, shown without a holder.
    /// </summary>
    void Start()
    {
        if (TitleGrid == null || SlotTemplate == null) return;
        System.Collections.Generic.List<ExlRow> rows = new System.Collections.Generic.List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.Title.GetRowCount(); i++)
        {
            rows.Add(ExlDataMgr.Title.GetRowByIndex(i));
        }
        rows.Sort((a, b) => a.GetRowField(ExlField_Title.Array).ToString().CompareTo(b.GetRowField(ExlField_Title.Array).ToString()));
        for (int i = 0; i < rows.Count; i++)
        {
            GameObject go = NGUITools.AddChild(TitleGrid.gameObject, SlotTemplate);
            go.name = "Title" + (i + 1);
            go.SetActive(true);
            MiracleSinglePre slot = go.GetComponent<MiracleSinglePre>();
            slot.line = rows[i];
            slot.miracleSingInfo = new MiracleSingInfo();
            slot.miracleSingInfo.line = rows[i];
            slot.miracleSingInfo.titleId = int.Parse(rows[i].GetRowField(ExlField_Title.TitleID).ToString());
            slot.SetNormalInfo();
        }
        TitleGrid.Reposition();
    }

    void OnDestroy()
    {
        if (Single == this) Single = null;
    }

    /// <summary>
    /// Opens the assign dialog for one slot, with the current holder's name (empty when nobody holds it).
    /// </summary>
    public void changerName(MiracleSingInfo info)
    {
        changing = info;
        if (ChangeTitleName != null) ChangeTitleName.text = info.titleName;
        if (ChangeTitleInfo != null) ChangeTitleInfo.text = info.titleInfo;
        if (ChangeNameInput != null) ChangeNameInput.value = info.playerName ?? string.Empty;
        if (ChangeNamePanel != null) ChangeNamePanel.SetActive(true);
    }
}
