/*
 * Fills one chat row from a PBChatMessage and handles clicks on it. InitChating lays out the title
 * icon, the VIP label and the sender name by moving their left anchors. It then picks the message
 * colour and width by whether a mail button is shown. For display_type 1 it replaces the text with
 * getContent, which builds a system line from a Chatroom text template and the message's
 * display_param strings. The send time is kept in _time, so InitTime can refresh the elapsed label
 * later without rebuilding the row. ClickMailBtn and ClickChating read the message stored by
 * InitChating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class Chating : MonoBehaviour
{

    Vector3 movemessage1 = new Vector3(-72, 0, 0);//头像隐藏时的头像位置，内容位置
    Vector3 movemessage2 = new Vector3(269, 0, 0);//头像显示时的内容位置

    /// <summary>
    /// Rotation and offsets that ResetPosition applies to the avatar frame and the message block.
    /// </summary>
    Vector3 LeftDown = new Vector3(0, 0, -90);
    Vector3 ToLeft = new Vector3(-3, 15, 0);

    Vector3 MessageAllLeft = new Vector3(-64, 0, 0);
    /// <summary>
    /// Message colour used when no mail button is shown; GreenText below is used when one is.
    /// </summary>
    Color BlueText = new Color(0.80784315f, 0.9137255f, 1f, 1f);

    /// <summary>
    /// Each channel is a 0–255 value divided by 255, giving the 0–1 range Color expects.
    /// </summary>
    Color GreenText = new Color((float)(0 / 255.0), (float)(84 / 255.0), (float)(14 / 255.0), 1f);


    public UISprite bg;
    public GameObject MessageAll;
    public GameObject PhotoAll;
    public UILabel Person;
    public UILabel times;
    public UILabel Message;
    public UITexture photo;
    public UITexture Titleicon;
    public UILabel Vip;
    public GameObject IconBg;//头像框
    public UIDragScrollView dragscrollview;
    public GameObject MailBtn;//撰写邮件按钮

    /// <summary>
    /// Send time of the message in seconds, kept so InitTime can recompute the elapsed label.
    /// </summary>
    public long _time;
    /// <summary>
    /// Sender's role id, checked by ClickChating before it opens the detail window.
    /// </summary>
    long RoleID;
    string vipdengji;
    /// <summary>
    /// Message passed to InitChating; the click handlers and the display_type path read it.
    /// </summary>
    net_pb.PBChatMessage msm;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Anchors are set in a fixed order. The title branch places Vip first, and the VIP branch then
    /// copies Vip's anchor onto Person when no VIP label is shown, so the name slides into the
    /// freed slot. Example: with a title and inactive VIP, Vip goes to 38, Person to 100, then
    /// Person becomes 38.
    /// </summary>
    public void InitChating(net_pb.PBChatMessage info)
    {
        msm = info;
        //################称号图标皮:学霸,炼金术士,公会管理员
        if (info.titleId != 0)
        {
            // Linear scan of the Title table with no break. A matching row shows its icon and
            // moves the VIP label to 38 and the name to 100. If no row matches, the icon and
            // anchors are left as they were.
            for (int i = 0; i < ExlDataMgr.Title.GetRowCount(); i++)
            {
                ExlRow t_exlrow_title = ExlDataMgr.Title.GetRowByIndex(i);
                if (t_exlrow_title != null)
                    if ((int)t_exlrow_title.GetRowField(ExlField_Title.TitleID) == info.titleId)
                    {
                        string title = t_exlrow_title.GetRowField(ExlField_Title.Res).ToString();
                        Titleicon.gameObject.SetActive(true);
                        Titleicon.mainTexture = GameAssetCache.LoadTexture(title, false, true, true);
                        Vip.leftAnchor.absolute = 38;
                        Person.leftAnchor.absolute = 100;
                    }
            }
        }
        else
        {
            // Without a title, the VIP label starts at the left edge and the name sits at 62.
            Titleicon.gameObject.SetActive(false);
            Vip.leftAnchor.absolute = 0;
            Person.leftAnchor.absolute = 62;
        }
        //################称号图标皮:学霸,炼金术士,公会管理员  -------------end

        //###################-----vip 等级
        vipdengji = string.Empty;

        // A VIP label appears only when VIP is active and the level is above zero; in every other
        // case the name takes the VIP label's position.
        if (info.vipActive)
        {
            if (info.vip_level == 0)
            {
                Vip.gameObject.SetActive(false);
                Person.leftAnchor.absolute = Vip.leftAnchor.absolute;
            }
            else
            {
                Vip.gameObject.SetActive(true);
                // The bracketed hex prefix is label colour markup; for example, level 3 renders as
                // VIP3 in that colour.
                Vip.text = "[ffff9a]" + "VIP" + info.vip_level.ToString();

            }
        }
        else
        {
            Vip.gameObject.SetActive(false);
            Person.leftAnchor.absolute = Vip.leftAnchor.absolute;
        }
        //################vip等级-------------end
        if (info.aliance_tag != string.Empty)
        {
            // The alliance tag goes in parentheses before the name; tag ABC and name Bob give
            // (ABC)Bob.
            Person.text = "(" + info.aliance_tag + ")" + info.role_name;
        }
        else { Person.text = info.role_name; }
        this._time = info.time;

        // The row's GameObject is named after the send time in seconds.
        this.gameObject.name = _time.ToString();
        // GetServerTimeMs is divided by 1000 here, so it is treated as milliseconds despite
        // its name; info.time is compared as seconds.
        long timego = (Game.GetServerTimeMs() / 1000) - _time;
        TimeGone(timego);
        Message.text = info.content;
        RoleID = info.role_id;
        // The avatar value is used as a texture path under Textures/HeadIcons.
        string imgname = "Textures/HeadIcons/" + info.avatar;
        photo.mainTexture = GameAssetCache.LoadTexture(imgname, false, true, true);

        //聊天邮件 > 0:大于0为mailid  MailBtn
        if (info.mail_id > 0)
        {
            //有撰写邮件按钮
            MailBtn.SetActive(true);
            Message.color = GreenText;
            // A narrower message (460 instead of 500) leaves room for the mail button beside it.
            Message.width = 460;
        }
        else
        {
            //没有撰写邮件按钮
            MailBtn.SetActive(false);
            Message.color = BlueText;
            Message.width = 500;
        }

        // display_type 1 marks a system message. The text turns white, overriding the colour
        // chosen above, and the raw content is replaced by the formatted template.
        if (info.display_type == 1)
        {
            Message.color = Color.white;
            Message.text = getContent(msm);
        }
    }
    //显示系统内容

    public static string getContent(net_pb.PBChatMessage msm)
    {
        // Returns an empty string when display_param is empty. display_param[0] is split on '|' to
        // tell a plain value from a typed reference, and display_content[0] selects the Chatroom
        // text template.
        string result = string.Empty;
        if (msm.display_param.Count >= 1)
        {
            string[] list = msm.display_param[0].Split('|');
            // Template 32 takes three arguments. The first is the raw param when it has no '|',
            // and is otherwise resolved from its type prefix; the other two are passed through.
            if (msm.display_content != null && msm.display_content.Count > 0 && msm.display_content[0] == 32)
            {
                //如果是相当于联盟成立 就显示不同的文字
                List<string> parass = new List<string>();
                if (list.Length == 1)
                {
                    parass.Add(msm.display_param[0]);
                    parass.Add(msm.display_param[1]);
                    parass.Add(msm.display_param[2]);
                }
                else
                {

                    // The first '|' field chooses how the first argument is built. Types 1 and 4
                    // use fixed texts, 2 a building name, 3 a land name, and any other type falls
                    // back to the raw param. Example: "2|5|7" gives the name of building type 5, a
                    // space, a fixed text and 7.
                    switch (int.Parse(list[0]))
                    {
                        case 1:
                            parass.Add(ExlDataMgr.GetText(3966));
                            parass.Add(msm.display_param[1]);
                            parass.Add(msm.display_param[2]);
                            //显示创建联盟
                            break;
                        case 2:
                            //显示据点昵称
                            parass.Add(ExlField_WorldBuilding.GetBuildingNameByType(int.Parse(list[1])) + " " + ExlDataMgr.GetText(2147) + int.Parse(list[2]));
                            parass.Add(msm.display_param[1]);
                            parass.Add(msm.display_param[2]);
                            break;
                        case 3:
                            //显示某领地
                            int landid = int.Parse(list[1]);
                            // Land ids of 35 and above are logged and replaced with 1 before the
                            // WorldLand lookup.
                            if (landid >= 35)
                            {
                                GameDebug.Log("超了" + landid, "MyDebug=");
                                landid = 1;
                            }
                            parass.Add(ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField(landid, ExlField_WorldLand.LandName).ToString()));
                            parass.Add(msm.display_param[1]);
                            parass.Add(msm.display_param[2]);
                            break;
                        case 4:
                            //显示雇佣海盗
                            parass.Add(ExlDataMgr.GetText(3965));
                            parass.Add(msm.display_param[1]);
                            parass.Add(msm.display_param[2]);
                            break;
                        default:
                            parass.Add(msm.display_param[0]);
                            parass.Add(msm.display_param[1]);
                            parass.Add(msm.display_param[2]);
                            break;
                    }

                }
                // The three collected strings fill the template's placeholders in order.
                result = string.Format(ExlField_Chatroom.GetText(msm.display_content[0]), parass.ToArray());
                return result;
            }
            else
                if (list.Length <= 1)
                {
                    // These template ids take an alliance gift id. With one param it is the only
                    // argument. With two, the first param passes through and the second is
                    // converted to the gift name.
                    if ((msm.display_content[0] == 15) || (msm.display_content[0] == 16) || (msm.display_content[0] == 17) || (msm.display_content[0] == 29) || (msm.display_content[0] == 30) || (msm.display_content[0] == 31))
                    {
                        if (msm.display_param.Count == 1)
                        {
                            string giftname = !string.IsNullOrEmpty(msm.display_param[0]) ? msm.display_param[0] : string.Empty;
                            giftname = ExlField_AllianceGift.GetGiftName(int.Parse(giftname));
                            result = string.Format(ExlField_Chatroom.GetText(msm.display_content[0]), giftname);
                        }
                        else if (msm.display_param.Count == 2)
                        {
                            string giftname = !string.IsNullOrEmpty(msm.display_param[1]) ? msm.display_param[1] : string.Empty;
                            giftname = ExlField_AllianceGift.GetGiftName(int.Parse(giftname));
                            result = string.Format(ExlField_Chatroom.GetText(msm.display_content[0]), msm.display_param[0], giftname);
                        }
                    }
                    else
                    {
                        // Every other template receives all params as format arguments through
                        // FString.Format.
                        result = FString.Format(ExlField_Chatroom.GetText(msm.display_content[0]),
                                                          msm.display_param.ToArray());
                    }

                }
                else
                {
                    // A '|' param outside template 32 is read as a pirate faction id in its second
                    // field; the faction name with [-] appended is the single argument. Example:
                    // "x|3" uses faction 3.
                    result = string.Format(ExlField_Chatroom.GetText(msm.display_content[0]), ExlField_PirateData.GetPirateFactionByID(int.Parse(list[1])) + "[-]");
                }
        }
        return result;

    }


    /// <summary>
    /// Shares the mail attached to this message, identified by the sender's role id and the mail
    /// id.
    /// </summary>
    public void ClickMailBtn()
    {
        GameSendMsg.C2SShareMail(msm.role_id, msm.mail_id);
    }
    /// <summary>
    /// Fills a row that has no sender: the given label becomes the name, the VIP label is cleared
    /// and the name moves to anchor 0. jointime is not stored in _time, so a later InitTime does
    /// not use it.
    /// </summary>
    public void InitChating2(string system, int jointime, string content)
    {
        this.Person.text = system;
        this.Message.text = content;
        long timego = (Game.GetServerTimeMs() / 1000) - jointime;
        TimeGone(timego);
        Vip.text = string.Empty;
        Person.leftAnchor.absolute = 0;
    }
    /// <summary>
    /// Recomputes the elapsed-time label from the stored _time without touching the rest of the
    /// row.
    /// </summary>
    public void InitTime()
    {
        long timego = (Game.GetServerTimeMs() / 1000) - this._time;
        TimeGone(timego);
    }
    /// <summary>
    /// Picks a unit by thresholds, then a singular or plural text by whether the count is above 1;
    /// counts are truncated by integer division. Example: 7300 seconds is at least 3600 and below
    /// 86400, so 7300/3600 = 2 and text 1815 is used.
    /// </summary>
    void TimeGone(long timego)
    {
        if (timego < 60)
        {
            if (timego > 1)
            {
                times.text = string.Format(ExlDataMgr.GetText(1811), timego);
            }
            else if (timego == 1)
            {
                times.text = string.Format(ExlDataMgr.GetText(1812), timego);
            }
            else
            {
                // Zero and negative differences, such as a send time ahead of server time, show
                // text 1812 with 0.
                times.text = string.Format(ExlDataMgr.GetText(1812), 0);
            }
        }
        else if (timego < 3600)
        {
            // Example: 90 seconds becomes 1 minute, which uses the single-unit text 1814.
            timego /= 60;
            if (timego > 1)
            {
                times.text = string.Format(ExlDataMgr.GetText(1813), timego);
            }
            else { times.text = string.Format(ExlDataMgr.GetText(1814), timego); }
        }
        else if (timego < 86400)
        {
            timego /= 3600;
            if (timego > 1)
            {
                times.text = string.Format(ExlDataMgr.GetText(1815), timego);
            }
            else { times.text = string.Format(ExlDataMgr.GetText(1816), timego); }
        }
        else
        {
            // Example: 200000 seconds becomes 2 days, which uses text 1817.
            timego /= 86400;
            if (timego > 1)
            {
                times.text = string.Format(ExlDataMgr.GetText(1817), timego);
            }
            else { times.text = string.Format(ExlDataMgr.GetText(1818), timego); }
        }
    }
    /// <summary>
    /// Opens the sender's detail window, but not for the player's own messages.
    /// </summary>
    public void ClickChating()
    {
        //打开人的详细信息      
        if (RoleID >= 0)
        {


            //取消点击聊天打开个人个人属性介面
            if (msm.role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                return;
            }
            GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute",false);
            RoleOtherAttrbute roleother = go.GetComponent<RoleOtherAttrbute>();
            roleother.InitOtherAttrbute(msm.role_id, msm.userId, true,true);
        }
    }
    /// <summary>
    /// Puts the photo, avatar frame and message block back at the fixed positions held in the
    /// fields above.
    /// </summary>
    public void ResetPosition()
    {
        PhotoAll.transform.localPosition = movemessage2;
        IconBg.transform.localEulerAngles = LeftDown;
        IconBg.transform.localPosition = ToLeft;
        MessageAll.transform.localPosition = MessageAllLeft;
    }
}
