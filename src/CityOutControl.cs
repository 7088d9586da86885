using UnityEngine;

/// <summary>
/// A carrier or warship that stands outside the city: its picture, and the gold mark of the
/// carrier that can be bought with gold.
/// </summary>
public class CityOutControl : MonoBehaviour
{
    public UITexture Res;
    public GameObject GoldMark;

    /// <summary>
    /// 1 a carrier (its CVImageID), 2 a warship (its Ship id).
    /// </summary>
    public int Kind;
    public int ResId;

    public void SetRes(int kind, int id)
    {
        Kind = kind;
        ResId = id;
        string path = kind == 1 ? "Textures/CV/" + id : ExlField_Ship.GetShipIcon(id);
        Res.mainTexture = GameAssetCache.LoadTexture(path, false, true, true);
    }

    public void SetResActive(bool active)
    {
        Res.gameObject.SetActive(active);
    }

    public void SetGoldCV(bool gold)
    {
        GoldMark.SetActive(gold);
    }
}
