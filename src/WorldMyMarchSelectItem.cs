using net_pb;
using UnityEngine;

/// <summary>
/// One flag the player can put on their march from the march popup on the world map: a picture
/// from the MarchIcon table, or (on the alliance row) the alliance's emblem. Clicking it asks the
/// server to set it as the march's icon.
/// </summary>
public class WorldMyMarchSelectItem : MonoBehaviour
{
    public UITexture Icon;
    public GameObject SelectedMark;

    private ExlRow row;
    private PBMarchInfo march;

    public void Init(ExlRow line, PBMarchInfo march)
    {
        row = line;
        this.march = march;
        string icon = IconValue();
        bool isAlliance = (int)line.GetRowField(ExlField_MarchIcon.IfAlliance) == 1;
        if (Icon != null)
        {
            string path = isAlliance ? "Textures/AllianceIcon/" + Game.AlliancesMgr.AllianceInfo.symbol : line.GetRowField(ExlField_MarchIcon.Res).ToString();
            Icon.mainTexture = Resources.Load(path) as Texture;
        }
        if (SelectedMark != null) SelectedMark.SetActive(march != null && march.icon == icon);
    }

    /// <summary>
    /// What goes in the march's icon: the row id, or the emblem's name on the alliance row.
    /// </summary>
    private string IconValue()
    {
        if ((int)row.GetRowField(ExlField_MarchIcon.IfAlliance) == 1 && !string.IsNullOrEmpty(Game.AlliancesMgr.AllianceInfo.symbol))
            return Game.AlliancesMgr.AllianceInfo.symbol;
        return row.GetRowField(0).ToString();
    }

    void OnClick()
    {
        if (row == null || march == null) return;
        GameSendMsg.C2SSETMARCHICON(march.marchId.ToString(), IconValue());
    }
}
