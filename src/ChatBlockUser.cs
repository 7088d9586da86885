/*
 * A confirmation dialog for unblocking one player. InitBlock stores the player and, for type 0,
 * fills text 1870 with the name. OK sends the unblock request for type 0. The dialog destroys
 * itself when FriendBlockDelete reports the same role id.
 */
using UnityEngine;
using Mono.Xml;
public class ChatBlockUser : MonoBehaviour {
    public UILabel des;
    private long RoleID;
    private string rolename;
    private int BlockType;

    // Use this for initialization
    void Start () {

    }
    void OnEnable()
    {
        Singleton<Game>.Instance.FriendBlockDelete += DeleteBlock;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.FriendBlockDelete -= DeleteBlock;
    }
    void DeleteBlock(long info)
    {
        LittleLoading.Close();
        // The loading indicator closes for any unblock, but only the dialog for this role is
        // destroyed.
        if (info == RoleID)
        {
            Destroy(this.gameObject);
        }
    }

    public void InitBlock(long id, string name, int type=0)
    {
        RoleID = id;
        BlockType = type;
        rolename = name;
        if (type == 0)
        {
            des.text = string.Format(ExlDataMgr.GetText(1870), name);
        }
    }

    public void OnClickOK()
    {
        if (BlockType == 0)
        {
            LittleLoading.Open();
            GameSendMsg.C2SFriendUnblock(RoleID);
        }
    }

    public void OnClickCancle()
    {
        WorldUIMain.Instance.CloseWindows(this.gameObject);
    }
}
