/*
 * One row in the alliance help list. InitTimeHelpList stores the requester and queue identifiers
 * and hides the help button for the player's own request. It then fills the name and rank icon
 * from the member list, builds the description from the queue type and sets the progress.
 * ClickHelpBtn sends the stored identifiers back with a final argument of 0.
 */
using System;
using UnityEngine;

/// <summary>
/// 时间辅助列表物体
/// </summary>
public class AllianceTimeHelpList : MonoBehaviour
{
    public UITexture RankLevel;                   //军衔等级
    public UILabel Name;                          //军团成员名字
    public UILabel Desc;                          //求助描述
    public UISlider HelpSlider;                   //求助进度条
    public UILabel HelpSliderNum;                 //求助进度数值
    public UIButton HelpBtn;                      //求助按钮
    
    //Buffer
    private long RoleId;                          //求助者Id
    private long UserId;
    private int QueueType;                          //队列类型
    private int Index;                              //Index
    

    void Start()
    {

    }
   
    void Update()
    {
    }

    /// <summary>
    /// 联盟成员信息
    /// </summary>
    void AllianceMemberInfo()
    {
        // If the requester is not among the members, Name and RankLevel keep their previous
        // values, which can come from an earlier use of a pooled row.
        foreach (net_pb.PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id == RoleId)
            {
                Name.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + member.role_name;
                AllianceUI.SelectRankIcon(RankLevel, member.rank);
                break;
            }  
        }
    }

    public void InitTimeHelpList(net_pb.PBAllianceHelpInfo timeHelp)
    {

        // The button is shown first and then hidden for the player's own request, because a pooled
        // row may carry the state of an earlier request.
        HelpBtn.gameObject.SetActive(true);
        if (timeHelp.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            HelpBtn.gameObject.SetActive(false);
        }
        RoleId = timeHelp.role_id;
        UserId = timeHelp.user_id;
        QueueType = timeHelp.queue_type;
        Index = timeHelp.queue_index;

        AllianceMemberInfo();
        InitDesc(timeHelp.info);
        // Progress is cur_help over help_max; for example, 3 and 5 give 0.6 and the text "3/5".
        HelpSlider.value = (float)timeHelp.cur_help / (float)timeHelp.help_max;
        HelpSliderNum.text = timeHelp.cur_help + "/" + timeHelp.help_max;
    }

    private void InitDesc(string info)
    {
        if (QueueType == 1)
        {
            // For queue type 1, field 1 of the ';'-split info is a building ID and field 2 is the
            // first format argument; for example, "x;5;10" shows "10" with building 5's name.
            string[] str = info.Split(';');
            string building = ExlField_Building.GetBuildingName(int.Parse(str[1]));
            Desc.text = string.Format(ExlDataMgr.GetText(41), str[2], building);
        }
        else if (QueueType == 2)
        {
            // For queue type 2, field 0 of the '#'-split info is a skill type ID. Any other type
            // uses text 43.
            string[] desc = info.Split('#');
            string skill = ExlField_SkillType.GetSkillName(int.Parse(desc[0]));
            Desc.text = string.Format(ExlDataMgr.GetText(42), skill);
        }
        else
        {
            Desc.text = ExlDataMgr.GetText(43);
        }
    }


    //单个帮助
    void ClickHelpBtn()
    {
        GameSendMsg.AllianceHelpTime(this.RoleId, this.QueueType, this.Index, this.UserId, 0);
    }
}
