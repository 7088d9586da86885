using net_pb;
using UnityEngine;

/// <summary>
/// One material in the factory's material grid: icon, name and how many the player holds. The
/// toggle picks it: the factory window then shows its details, and MateraiID keeps it picked
/// when the grid is shown again.
/// </summary>
public class AirMaterialList : MonoBehaviour
{
    /// <summary>
    /// The material picked last; 0 for none.
    /// </summary>
    public static int MateraiID;

    /// <summary>
    /// Seconds the combine effect shows.
    /// </summary>
    public const float EffectSeconds = 1f;

    public UIToggle RadioButton;
    public UITexture Icon;
    public UILabel NameLab;
    public UILabel NumLab;
    public GameObject Effect;

    public PBItem Item;
    public ExlRow MaterialRow;

    public void Init(PBItem item, ExlRow materialRow)
    {
        Item = item;
        MaterialRow = materialRow;
        Icon.mainTexture = GameAssetCache.LoadTexture(materialRow.GetRowField(ExlField_Material.Res).ToString(), false, true, true);
        NameLab.text = ExlDataMgr.GetTranslation(materialRow.GetRowField(ExlField_Material.Name).ToString());
        NumLab.text = item.num.ToString();
        Effect.SetActive(false);
    }

    /// <summary>
    /// The toggle's click: picks this material and shows it in the factory window.
    /// </summary>
    public void RadionBtn()
    {
        MateraiID = Item.item_id;
        AirPlaneUI planeUI = GetComponentInParent<AirPlaneUI>();
        if (planeUI != null)
        {
            planeUI.ShowMaterial(MaterialRow, Item);
        }
    }

    /// <summary>
    /// Plays the effect of materials just combined.
    /// </summary>
    public void ShowEffect()
    {
        Effect.SetActive(true);
        CancelInvoke("HideEffect");
        Invoke("HideEffect", EffectSeconds);
    }

    private void HideEffect()
    {
        Effect.SetActive(false);
    }
}
