using UnityEngine;

/// <summary>
/// One reward line of the quest detail: name and amount, with either the item's own picture
/// (icon path) or a resource sprite.
/// </summary>
public class QuestRewardItemDetail : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel NumLab;
    public UITexture IconTex;
    public UISprite IconSpr;
    public GameObject Bg;
    public GameObject IconBg;

    public void InitQuestRewardItemDetail(string name, string num, string icon, string spriteName, bool showBg, bool showIconBg)
    {
        if (NameLab != null) NameLab.text = name;
        if (NumLab != null) NumLab.text = num;
        bool useTexture = !string.IsNullOrEmpty(icon);
        if (IconTex != null)
        {
            IconTex.gameObject.SetActive(useTexture);
            if (useTexture) IconTex.mainTexture = GameAssetCache.LoadTexture(icon, false, true, true);
        }
        if (IconSpr != null)
        {
            IconSpr.gameObject.SetActive(!useTexture);
            if (!useTexture) IconSpr.spriteName = spriteName;
        }
        if (Bg != null) Bg.SetActive(showBg);
        if (IconBg != null) IconBg.SetActive(showIconBg);
    }
}
