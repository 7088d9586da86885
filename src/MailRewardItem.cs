/*
 * Fills one reward cell's icon, quality frame, coloured name and count, and each setter returns
 * silently when its widget is unassigned. SetData looks an item up in the Material table and calls
 * every setter itself, while other callers may set the parts one by one.
 */
using UnityEngine;
using mempool_system;

public class MailRewardItem : MonoBehaviour
{
    public UITexture _Icon;
    public UISprite BgIcon;
    public UILabel _Name;
    public UILabel _Count;

    void Start()
    {

    }

    public void SetData(int itemId, int count)
    {
        // An id that is not in the table leaves the cell unchanged.
        ExlRow Materialrow = ExlDataMgr.Material.GetRowById(itemId);
        if (Materialrow == null)
        {
            return;
        }
        string sres = Materialrow.GetRowField(ExlField_Material.Res).ToString();
        SetIcon(sres);
        string name = (string)ExlDataMgr.GetTranslation(Materialrow.GetRowField(ExlField_Material.Name).ToString());
        // int.Parse throws if the level field is not an integer; the one value drives both the
        // name colour and the frame.
        int pinzhi = int.Parse(Materialrow.GetRowField(ExlField_Material.MaterialLevel).ToString());
        SetName(name, pinzhi);
        SetBgIcon(pinzhi);
        SetCount(count);
    }

    public void SetIcon(string name)
    {
        if (_Icon == null)
        {
            return;
        }
        _Icon.mainTexture = GameAssetCache.LoadTexture(name);
    }

    public void SetBgIcon(int pinzhi)
    {
        if (BgIcon == null)
        {
            return;
        }
        // A value of -1 hides the frame, and 1 to 5 choose a sprite without reactivating it; any
        // other value leaves the sprite and visibility unchanged.
        switch (pinzhi)
        {
            case -1:
                BgIcon.gameObject.SetActive(false);
                break;
            case 1:
                {
                    BgIcon.spriteName = "FJ-tongyong_bai";
                }
                break;
            case 2:
                {
                    BgIcon.spriteName = "FJ-tongyong_lv";
                }
                break;
            case 3:
                {
                    BgIcon.spriteName = "FJ-tongyong_lan";
                }
                break;
            case 4:
                {
                    BgIcon.spriteName = "FJ-tongyong_zi";
                }
                break;
            case 5:
                {
                    BgIcon.spriteName = "FJ-tongyong_jin";
                }
                break;
        }
        
    }

    public void SetName(string name,  int qua)
    {
        if (_Name == null)
        {
            return;
        }
        _Name.text = name;
        // Qualities 1 to 5 set a colour; any other value keeps the previous colour.
        switch (qua)
        {
            case 1:
                {
                    _Name.color = Color.white;
                }
                break;
            case 2:
                {
                    _Name.color = new Color(155f / 255, 255f / 255, 124f / 255);
                }
                break;
            case 3:
                {
                    _Name.color = new Color(123f / 255, 207f / 255, 1f);
                }
                break;
            case 4:
                {
                    _Name.color = new Color(1f, 122f / 255, 228f / 255);
                }
                break;
            case 5:
                {
                    _Name.color = new Color(1f, 231f / 255, 69f / 255);
                }
                break;

        }
    }

    public void SetCount(int count)
    {
        if (_Count == null)
        {
            return;
        }
        // E.g. 5 shows "x5".
        _Count.text = "x" + count.ToString();
    }

  
}
