using UnityEngine;

/// <summary>
/// The window of a plain world tile: its place and kind. Some tiles (kingdom lands, landType 12
/// to 24) belong to the kingdom and name its owner.
/// </summary>
public class WorldLandUIInfo : MonoBehaviour
{
    public UILabel PositionLab;
    public UILabel OwnerLab;

    public WorldLandData Land;
    /// <summary>
    /// The map screen that opened the window.
    /// </summary>
    public GameObject Opener;
    public bool IsKingdomLand;

    public void Init(WorldLandData land, GameObject opener, string owner, bool isKingdomLand)
    {
        Land = land;
        Opener = opener;
        IsKingdomLand = isKingdomLand;
        WorldUnit view = World.TransformUnitToViewUnit(land.xIndex, land.yIndex);
        PositionLab.text = "X:" + view.x + " Y:" + view.y;
        OwnerLab.gameObject.SetActive(isKingdomLand);
        OwnerLab.text = owner;
    }
}
