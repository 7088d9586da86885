using UnityEngine;

/// <summary>
/// One resource row of the player's base stats (electricity, oil, uranium): icon, name and the
/// amount held. Clicking the row opens or folds its description line; the stats screen is asked
/// to lay its table out again since the row's height changed.
/// </summary>
public class RoleRecourceList : MonoBehaviour
{
    public UISprite Icon;
    public UILabel NameLab;
    public UILabel NumLab;
    public UILabel DescLab;

    /// <summary>The building upgrade table of the building that makes this resource.</summary>
    public ExlData ProduceData;
    public int Index;

    private RoleAttrbute owner;

    public void InitRecource(string num, string sprName, string recourName, ExlData exldata, string recDesc, int index, RoleAttrbute owner)
    {
        this.owner = owner;
        ProduceData = exldata;
        Index = index;
        if (Icon != null) Icon.spriteName = sprName;
        if (NameLab != null) NameLab.text = recourName;
        if (NumLab != null) NumLab.text = num;
        if (DescLab != null)
        {
            DescLab.text = recDesc;
            DescLab.gameObject.SetActive(false);
        }
    }

    void OnClick()
    {
        if (DescLab == null) return;
        DescLab.gameObject.SetActive(!DescLab.gameObject.activeSelf);
        if (owner != null) owner.BaseGridRepositon();
    }
}
