using UnityEngine;

/// <summary>
/// The dock (Game.DockMgr): how qualities and formation states are shown.
/// </summary>
public class DockMgr
{
    /// <summary>
    /// The name colour of a quality: 2 green, 3 blue, 4 purple, 5 orange; any other is white.
    /// </summary>
    public Color GetQualityColor(int quality)
    {
        switch (quality)
        {
            case 2:
                return new Color(34 / 255f, 140 / 255f, 0f);
            case 3:
                return new Color(44 / 255f, 128 / 255f, 204 / 255f);
            case 4:
                return new Color(1f, 0f, 237 / 255f);
            case 5:
                return new Color(1f, 126 / 255f, 9 / 255f);
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// The quality mark sprite: 2 C, 3 B, 4 A, 5 S; any other has no mark (an empty name).
    /// </summary>
    public string GetqualityIcon(int quality)
    {
        switch (quality)
        {
            case 2:
                return "TY-pinzhi_C";
            case 3:
                return "TY-pinzhi_B";
            case 4:
                return "TY-pinzhi_A";
            case 5:
                return "TY-pinzhi_S";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Writes the state of a formation (or of the carrier in it) on the label, from the
    /// translation "FormationState_" + state; 3 is damaged.
    /// </summary>
    public void GetState(int state, int formationId, UILabel label)
    {
        label.text = ExlDataMgr.GetTranslation("FormationState_" + state);
    }
}
