using UnityEngine;

/// <summary>
/// The window of one plane material: its icon, name, how many the player holds and where it is
/// found.
/// </summary>
public class AirMaterialInfo : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLab;
    public UILabel NumLab;
    public UILabel WayLab;

    /// <summary>
    /// The factory window that opened this one.
    /// </summary>
    public MonoBehaviour Opener;
    public ExlRow MaterialRow;
    public int MaterialId;
    public int Num;

    public void Init(MonoBehaviour opener, ExlRow materialRow, int materialId, int num)
    {
        Opener = opener;
        MaterialRow = materialRow;
        MaterialId = materialId;
        Num = num;
        Icon.mainTexture = GameAssetCache.LoadTexture(materialRow.GetRowField(ExlField_Material.Res).ToString(), false, true, true);
        NameLab.text = ExlDataMgr.GetTranslation(materialRow.GetRowField(ExlField_Material.Name).ToString());
        NumLab.text = num.ToString();
        WayLab.text = ExlDataMgr.GetTranslation(materialRow.GetRowField(ExlField_Material.GetWay).ToString());
    }
}
