using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The boosts that each side of a battle report fought with, side by side: one row a boost
/// (from RowTemplate: Name and Value labels) under each side's grid.
/// </summary>
public class MailInfoWarProfileUI : MonoBehaviour
{
    public UIGrid MyGrid;
    public UIGrid EnemyGrid;
    public GameObject RowTemplate;

    public List<PBIntKeyValue> MyBoosts = new List<PBIntKeyValue>();
    public List<PBIntKeyValue> EnemyBoosts = new List<PBIntKeyValue>();

    /// <summary>
    /// Each boost's key is its RoleBoosts id, the value its amount.
    /// </summary>
    public void Init(List<PBIntKeyValue> myBoosts, List<PBIntKeyValue> enemyBoosts)
    {
        MyBoosts = myBoosts;
        EnemyBoosts = enemyBoosts;
        Fill(MyGrid, myBoosts);
        Fill(EnemyGrid, enemyBoosts);
    }

    private void Fill(UIGrid grid, List<PBIntKeyValue> boosts)
    {
        NGUITools.ClearChildren(grid.transform);
        foreach (PBIntKeyValue boost in boosts)
        {
            GameObject row = NGUITools.AddChild(grid.gameObject, RowTemplate);
            row.SetActive(true);
            ExlRow line = ExlDataMgr.RoleBoosts.GetRowById(boost.key);
            row.transform.Find("Name").GetComponent<UILabel>().text = line == null ? boost.key.ToString() : ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
            row.transform.Find("Value").GetComponent<UILabel>().text = "+" + GameCoinUtil.ToQianFenHaoString(boost.value);
        }
        grid.Reposition();
    }
}
