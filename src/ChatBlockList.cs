/*
 * One row of the block list. Init shows the player's power, their name with any alliance tag, and
 * their avatar. The unblock button asks for confirmation and sends the unblock request, and
 * clicking the row opens the other player's attribute window.
 */
using UnityEngine;

public class ChatBlockList : MonoBehaviour {
    public UITexture HeadIcon;
    public UILabel Name;
    public UILabel PowerNum;
    private long roleId;
    private long userId;
    private string roleName;
    private string allianceTag;
    // Use this for initialization
    void Start()
    {
     
    }
    public void Init(net_pb.S2CFriendBlock friend)
    {
        roleId = friend.roleId;

        PowerNum.text = GameCoinUtil.ToQianFenHaoString(friend.power);
        if (friend.allianceTag != string.Empty)
        {
            // Example: tag ABC and name Bob give "[ABC]Bob". The same string is reused in the
            // unblock confirmation.
            roleName = "[" + friend.allianceTag + "]" + friend.name;  
            Name.text = roleName;
        }
        else
        {
            roleName = friend.name; 
            Name.text =roleName;
        }

        string indexStr = "Textures/HeadIcons/" + friend.avatar;
        // The avatar is loaded from Resources by path, and Resources.Load returns null when
        // nothing is there.
        HeadIcon.mainTexture = Resources.Load(indexStr) as Texture;

    }

    public void OnClickUnBlock()
    {
        MessageCase msgCase = new MessageCase();

        msgCase.Show(string.Format(ExlDataMgr.GetText(1870), roleName), WorldUIMain.Instance.CenterCityUI, OnClickUnBlock2);
    }

    void OnClickUnBlock2(object obj)
    {
        // This loading indicator is closed by the DeleteBlock handlers when FriendBlockDelete
        // fires.
        LittleLoading.Open();
        GameSendMsg.C2SFriendUnblock(roleId);
    }


    public void OnClick()
    {
        GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute", false);
        RoleOtherAttrbute Oth = go.GetComponent<RoleOtherAttrbute>();
        Oth.InitOtherAttrbute(roleId,userId, true, true);
    }
}
