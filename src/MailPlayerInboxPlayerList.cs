/*
 * Renders one message row of a conversation. InitPlayerMail picks the left or right head icon by
 * comparing the sender with the local role, shows the sender name only in alliance threads, and
 * prints a relative age. It stores the other party's role id, which OnClickOhterHead later uses to
 * open that role's attribute window.
 */
using UnityEngine;
using net_pb;

public class MailPlayerInboxPlayerList : MonoBehaviour
{
    public UILabel DesLabel;
    public UILabel NameLabel;
    public UILabel TimeLabel;
    public GameObject OtherHeadObj;
    public UITexture OtherHeadIcon;
    public GameObject MyHeadObj;
    public UITexture MyHeadIcon;
    long otherRoleId;
    void Start()
    {

    }

    public void InitPlayerMail(S2CMaillInfo mailInfo, bool isAlliance = false)
    {
        // The object is named after the mail's time value.
        gameObject.name = mailInfo.time.ToString();
        if (mailInfo.fromer_id == Game.Instance.ClientRoleInfo.role_id)
        {
            // For the local role's own mail the other party is the recipient, but the icon still
            // comes from from_avatar.
            otherRoleId = mailInfo.to_id;
            OtherHeadObj.gameObject.SetActive(false);
            MyHeadObj.gameObject.SetActive(true);
            string str = "Textures/HeadIcons/" + mailInfo.from_avatar;
            MyHeadIcon.mainTexture = GameAssetCache.LoadTexture(str);
        }
        else
        {
            otherRoleId = mailInfo.fromer_id;
            OtherHeadObj.gameObject.SetActive(true);
            MyHeadObj.gameObject.SetActive(false);
            string str = "Textures/HeadIcons/" + mailInfo.from_avatar;
            OtherHeadIcon.mainTexture = GameAssetCache.LoadTexture(str);
        }
        DesLabel.text = mailInfo.content;
        if (isAlliance)
        {
            NameLabel.gameObject.SetActive(true);
            NameLabel.text = mailInfo.from;
        }
        else
        {
            NameLabel.gameObject.SetActive(false);
        }
        // GetServerTimeMs is divided by 1000 here, so it is treated as milliseconds; a
        // message time in the future gives a negative age, shown as 0.
        long timego = Game.GetServerTimeMs() / 1000 - mailInfo.time;
        TimeGone(timego);
    }

    public void OnClickOhterHead()
    {
        GameObject OtherAttrbute = WorldUIMain.Instance.OpenWindows("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbuteAlliacne", false);
        RoleOtherAttrbute _other = OtherAttrbute.GetComponent<RoleOtherAttrbute>();
        _other.InitOtherAttrbute(otherRoleId, 0, false, true);
    }

    /// <summary>
    /// Buckets an age in seconds into seconds, minutes, hours or days. A value of 1 or less uses
    /// the singular text, and an age of 0 or below shows 0; e.g. 7200 gives 2 with text 1815, and
    /// 5400 gives 1 with text 1816.
    /// </summary>
    void TimeGone(long timego)
    {
        if (timego < 60)
        {
            if (timego > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1811), timego);
            }
            else if (timego == 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1812), timego);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1812), 0);
            }
        }
        else if (timego < 3600)
        {
            // Integer division truncates, so 119 seconds shows as 1 minute.
            timego = timego / 60;
            if (timego > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1813), timego);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1814), timego);
            }
        }
        else if (timego < 86400)
        {
            timego = timego / 3600;
            if (timego > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1815), timego);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1816), timego);
            }
        }
        else
        {
            timego = timego / 86400;
            if (timego > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1817), timego);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1818), timego);
            }
        }
    }
}
