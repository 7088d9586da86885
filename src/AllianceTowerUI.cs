using UnityEngine;

/// <summary>
/// The alliance tower window; it opens on one of its pages. It lists the boosts that the tower
/// gives, one AllianceTowerList row (from RowPrefab under BuffTable) a row of the AllianceBuff table.
/// </summary>
public class AllianceTowerUI : MonoBehaviour
{
    public int Page;
    public UITable BuffTable;
    public GameObject RowPrefab;

    public void InitOpenPanel(int page)
    {
        Page = page;
    }

    void Start()
    {
        ExlData buffs = ExlDataMgr.GetDataByName("AllianceBuff");
        for (int i = 0; i < buffs.GetRowCount(); i++)
        {
            GameObject row = NGUITools.AddChild(BuffTable.gameObject, RowPrefab);
            row.GetComponent<AllianceTowerList>().InitTowerBuff(buffs.GetRowByIndex(i));
        }
        BuffTable.Reposition();
    }
}
