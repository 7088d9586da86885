/*
 * Shows one requirement row: a label, an icon picked by the kind of requirement, a check or cross
 * sprite, and a button shown when the requirement is not met. InitRequireItem or InitQueueTime
 * fills the row and stores the condition, resource type, id and speed-up flag. ClickGoTo reads
 * that stored state to do one of three things: open a queue speed-up window, open a resource item
 * window, or move the given academy UI to a skill and close the current window.
 */
using UnityEngine;

public class LabRequireitem : MonoBehaviour
{

    const string gouStr = "TY-shengjitiaojia_lv";
    const string chaStr = "TY-shengjitiaojia_hong";

    public UILabel nameLabel;
    public UISprite gouchaSprite;
    public GameObject getMoreBtn;
    public UITexture logo;

    public StrengthenOneSkill OneSkill;

    /// <summary>
    /// Channels are written as 0-255 values divided by 255, because Unity colours use the 0-1
    /// range.
    /// </summary>
    Color Green = new Color(155 / 255f, 1f, 124 / 255f);
    Color Red = new Color(194 / 255f, 14 / 255f, 16 / 255f);

    StrengthenAcademyUI AcademyUI = null;

    int Condition = 0;
    int Restype = 0;
    int ResId = 0;
    bool SpeedUp = false;

    public void InitRequireItem(string text, bool satisfy, int condition, int Restype = 0, int resID = 0, StrengthenAcademyUI AcademyUI = null)
    {
        this.AcademyUI = AcademyUI;
        ResId = resID;
        gameObject.SetActive(true);
        nameLabel.text = text;
        this.Condition = condition;
        this.Restype = Restype;
       // Condition 3 chooses a resource icon by Restype, condition 2 a skill icon from resID, and
       // any other condition a building icon from resID.
       if (condition == 3)
        {
            if (Restype == 1)
            {
                logo.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-shiyou", false, true, true);
            }
            else if (Restype == 2)
            {
                logo.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-dianli", false, true, true);
            }
            else
            {
                logo.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-you", false, true, true);
            }
        }
        else if (condition == 2)
        {
            logo.mainTexture = GameAssetCache.LoadTexture(ExlField_SkillType.GetSkillIcon(resID), false, true, true);
        }
        else
        {
            logo.mainTexture = GameAssetCache.LoadTexture(ExlField_Building.GetBuildingIcon(resID), false, true, true);
        }

        if (satisfy == true)
        {
            this.nameLabel.color = Green;
            getMoreBtn.SetActive(false);
            this.gouchaSprite.spriteName = gouStr;
        }
        else 
        {
            this.nameLabel.color = Red;
            // A condition 1 row gets no button when unmet. Other kinds show the button with text
            // from ExlDataMgr and clear SpeedUp, so ClickGoTo skips the queue branch.
            if (condition != 1)
            {
                SpeedUp = false;
                getMoreBtn.SetActive(true);
                getMoreBtn.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1622);
            }
            else
            {
                getMoreBtn.SetActive(false);
            }
            this.gouchaSprite.spriteName = chaStr;
        }
    }

    public void InitQueueTime()
    {
        logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/TY-jinzhi", false, true, true);
        gouchaSprite.spriteName = chaStr;
        nameLabel.text = ExlDataMgr.GetText(1611);
        nameLabel.color = Red;
        getMoreBtn.SetActive(true);
        getMoreBtn.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1623);
        // With this flag set, ClickGoTo first looks for a queue entry of type 2 to speed up.
        SpeedUp = true;
    }

    public void ClickGoTo()
    {
        if(SpeedUp)
        {
            // Only the first entry of type 2 is used. If there is none, the method falls through
            // to the condition branches below.
            foreach(net_pb.PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
            {
                if(info.type == 2)
                {
                    GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
                    if (go == null) return;
                    QueueTimeSpeedUp list = go.GetComponent<QueueTimeSpeedUp>();
                    list.InitQueueSpeedUp(info.type, info.index);
                    return;
                }
            }
        }

        if (Condition == 3)
        {
            GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon");
            if (go == null) return;
            ItemCommon Resources = go.GetComponent<ItemCommon>();
            // A Restype other than 1, 2 or 3 opens the window without setting up its resources.
            if (Restype == 1)
            {
                Resources.InitItemResources(ItemBox.ResourcesStone);
            }
            else if (Restype == 2)
            {
                Resources.InitItemResources(ItemBox.ResourcesWood);
            }
            else if (Restype == 3)
            {
                Resources.InitItemResources(ItemBox.ResourcesSilver);
            }
        }
        else
        {
            // Every condition except 3 looks ResId up in the skill table. AcademyUI must be
            // non-null whenever the row is found.
            ExlRow row = ExlDataMgr.SkillType.GetRowById(ResId);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_SkillType.SkillType) == (int)SkillTypeEnum.War)
                {
                    AcademyUI.ClickWarSkill();
                }
                else
                {
                    AcademyUI.ClickDevelopSkill();
                }
                string place = row.GetRowField(ExlField_SkillType.SkillPlace).ToString();
                // SkillPlace must hold at least two comma-separated entries. The second, parsed as
                // a float, is the row position; for example "2,5" gives 5.
                string[] split = place.Split(new char[] { ',' });
                float PositionY = float.Parse(split[1]);
                AcademyUI.ChangDragAmount(PositionY);
                AcademyUI.SetLightEffect((int)row.GetRowField(ExlField_SkillType.SkillID));
            }


            // The window closes whether or not the skill row was found.
            WorldUIMain.Instance.CloseUIWindow();
        }
    }

}
