using UnityEngine;

/// <summary>
/// A world tile drawn on the map: its picture (by the tile's kind, or the texture given), and a
/// blink over it when the player is shown where it is.
/// </summary>
public class WorldLandObj : MonoBehaviour
{
    public MeshRenderer Picture;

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
