/*
 * Sets up one permission row: the background by row parity, the translated permission name from
 * the table row, and a sprite marking whether the permission is granted.
 */
using UnityEngine;

public class AllianceViewPermissionsList : MonoBehaviour
{
    public UILabel ViewName;                    //权限文字
    public UISprite ViewState;                  //权限状态 是否打开
    public UISprite ViewBg;                     //权限单条 底色 区分单行双行

    //根据权采光  设置显示该权限的图案，文字
    public void InitViewPermissions(ExlRow line, int limintLevel, int index = 0)
    {
        //单行双行 区分底色 
        if (index % 2 == 0)
        {
            // Even indexes, 0 included, get a fully transparent background and odd ones a faint
            // one; e.g. index 3 uses alpha 0.2.
            ViewBg.spriteName = "TY-gonggongdi";
            ViewBg.alpha = 0;
        }
        else
        {
            ViewBg.spriteName = "ZJM-massage_di";
            ViewBg.alpha = 0.2f;
        }
        ViewName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceLimit.LimitsName).ToString());
        // A limintLevel of 0 shows one sprite, and any other value, negatives included, shows the
        // other.
        if (limintLevel == 0)
        {
            ViewState.spriteName = "TY-cuo";
        }
        else
        {
            ViewState.spriteName = "TY-gouxuan";
        }
    }
}
