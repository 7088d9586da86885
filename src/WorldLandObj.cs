using net_pb;
using UnityEngine;

/// <summary>
/// A world tile drawn on the map: its picture (by the tile's kind, or the texture given), the
/// name plate of what stands on it, and a blink over it when the player is shown where it is. A
/// click on it picks the tile.
/// </summary>
public class WorldLandObj : MonoBehaviour
{
    public MeshRenderer Picture;
    public UILabel NameLab;
    public WorldLandData Land;

    /// <summary>
    /// Shows the tile: a city's owner ((tag)name), an alliance tower's (tag), a resource tile's or the wonder's level, nothing
    /// on an empty tile.
    /// </summary>
    public void Init(WorldLandData land)
    {
        Land = land;
        PBRss res = land.res;
        if (res == null || res.type == 0)
        {
            NameLab.text = string.Empty;
        }
        else if (res.type == (int)WorldResType.RESTYPE_ACITY || res.type == (int)WorldResType.RESTYPE_STATIONED || res.type == (int)WorldResType.RESTYPE_ALLBUILDING)
        {
            NameLab.text = string.IsNullOrEmpty(res.allianceTag) ? res.roleName : "(" + res.allianceTag + ")" + res.roleName;
        }
        else
        {
            NameLab.text = ExlDataMgr.GetText(2147) + res.level;
        }
    }

    void OnClick()
    {
        World.Instance.ClickLand(Land);
    }

    /// <summary>
    /// Draws the tile; without a texture the one of its land type (Textures/World/Land&lt;type&gt;).
    /// </summary>
    public void SetTexture(WorldLandData land, Texture texture)
    {
        if (texture == null)
        {
            texture = GameAssetCache.LoadTexture("Textures/World/Land" + land.landType, false, true, true);
        }
        Picture.material.mainTexture = texture;
    }

    /// <summary>
    /// Blinks over the tile (x, y) a few times.
    /// </summary>
    public void SetBlinkEffect(int x, int y)
    {
        GameObject blink = new GameObject("Blink" + x + "_" + y);
        blink.transform.parent = transform;
        blink.transform.localPosition = Vector3.zero;
        blink.AddComponent<MeshRenderer>();
        blink.AddComponent<WorldLightEffect>().InitTx(GameAssetCache.LoadTexture("Textures/World/LandBlink", false, true, true), true, WorldLightEffectSpeed.BLINK);
    }
}
