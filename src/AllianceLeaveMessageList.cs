/*
 * One row of the comment board. InitLeaveMessageList picks an alliance icon or a head image and
 * the displayed name, sets the text and stores the creation time. InitTime turns the age of the
 * comment into a localized relative label using whole seconds, minutes, hours or days.
 */
using UnityEngine;

public class AllianceLeaveMessageList : MonoBehaviour 
{
    public UITexture LeaveMessageIcon;
    public UILabel LeaveMessageName;
    public UILabel LeaveMessageDesc;
    public UILabel LeaveMessageTime;
    public UISprite LeaveMessageIconBg;
    /// <summary>
    /// Creation time in seconds, compared with server time divided by 1000; 0 means no time and
    /// InitTime then leaves the label as it is.
    /// </summary>
    private int CreatLeaveTime;
    private string iconStr = "Textures/AllianceIcon/";
    private string HeadImageStr = "Textures/HeadIcons/";

    // Use this for initialization  
    void Start () 
	{

    }

    // Update is called once per frame
    void Update () 
	{
    }

    void Enable () 
	{
    }
	
		

    public void InitLeaveMessageList(net_pb.PBAllianceComment  comment)
    {
		string strPath = HeadImageStr + comment.avatar;
		
		// A positive alliance id means the comment is shown with the alliance icon and no
		// background, and the texture is set only if it loads. Otherwise a head image is loaded
		// with the background enabled.
		if(comment.save_alliance_id > 0)
		{
			 strPath = iconStr + comment.avatar;
			if(Resources.Load(strPath) != null)
			{
				LeaveMessageIcon.mainTexture =Resources.Load(strPath) as Texture;
	            LeaveMessageIconBg.enabled = false;
			}
		}
		else
		{

			LeaveMessageIcon.mainTexture =Resources.Load(strPath) as Texture;
            LeaveMessageIconBg.enabled = true;
		}


        // A non-empty tag gives "(TAG)AllianceName"; otherwise the role name is shown.
        if (comment.save_alliance_tag != string.Empty)
        {
            LeaveMessageName.text = "(" + comment.save_alliance_tag + ")" + comment.save_alliance_name;

        }
        else
        {
            LeaveMessageName.text = comment.save_role_name;
        }
        LeaveMessageDesc.text = comment.message;

        // Adds two line breaks when the label height is 24 and one when it is 48, based on its
        // height right after the text is set.
        if (LeaveMessageDesc.height == 24)
        {
            LeaveMessageDesc.text = LeaveMessageDesc.text + "\n\n";
        }
        else if(LeaveMessageDesc.height == 48)
        {
            LeaveMessageDesc.text = LeaveMessageDesc.text + "\n";
        }

        CreatLeaveTime = comment.create_time;

        InitTime();
    }

    public void InitTime()
    {
        if (CreatLeaveTime == 0)
        {
            return;
        }

        // Age in whole seconds; negative ages (comment time ahead of server time) fall into the
        // zero-seconds branch.
        long space = Game.GetServerTimeMs() / 1000 - CreatLeaveTime;
        if (space < 60)
        {
            if (space > 1)
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1811), space);
            }
            else if(space == 1)
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1812), space);
            }
            else
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1812), 0);
            }
            return;
        }
        else if (space < 60 * 60)
        {
            // Integer division truncates: 150 s gives 2 minutes and text 1813, while 90 s gives 1
            // minute and the singular text 1814.
            space = space / 60;
            if(space > 1)
            {
			    LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1813), space);
            }
            else
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1814), space);
            }
            return;
        }
        else if (space < 24 * 3600)
        {
            space = space / 3600;
            if (space > 1)
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1815), space);
            }
            else
            {
                LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1816), space);
            }
            return;
        }
        else
        {
			// Same pattern for days: 200000 s gives 2 days and text 1817.
			space = space/ (24 * 3600);
			if(space>1)
			{
            	LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1817), space);
			}
			else
			{
				LeaveMessageTime.text = string.Format(ExlDataMgr.GetText(1818), space);
			}
			return;
        }
    }
}
