using net_pb;
using UnityEngine;

/// <summary>
/// The friend list of the chat screen: one row a friend (from RowTemplate: Name, Power and Online
/// labels) in the order of Game.FriendMgr.FriendList, and one ChatYaoqing row (accept or refuse) a
/// friend invitation to the player (Game.FriendMgr.BeiyaoqingList); both are made again when they
/// change. A click on another player's row opens the private chat with them (ChatRoomChat, type 4).
/// </summary>
public class ChatManage : MonoBehaviour
{
    public UIGrid FriendGrid;
    public GameObject RowTemplate;
    public UIGrid InviteGrid;

    /// <summary>
    /// The window that opened the list, or null.
    /// </summary>
    public GameObject Opener;

    void OnEnable()
    {
        Singleton<Game>.Instance.FriendBeiyaoqingUpdate += Refresh;
        Singleton<Game>.Instance.FriendUpdate += FriendUpdate;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.FriendBeiyaoqingUpdate -= Refresh;
        Singleton<Game>.Instance.FriendUpdate -= FriendUpdate;
    }

    public void InitChatManage(GameObject opener)
    {
        Opener = opener;
        NGUITools.ClearChildren(FriendGrid.transform);
        foreach (S2CFriendInfo friend in Game.FriendMgr.FriendList)
        {
            GameObject row = NGUITools.AddChild(FriendGrid.gameObject, RowTemplate);
            row.SetActive(true);
            row.transform.Find("Name").GetComponent<UILabel>().text = friend.name;
            row.transform.Find("Power").GetComponent<UILabel>().text = GameCoinUtil.ToQianFenHaoString(friend.power);
            row.transform.Find("Online").gameObject.SetActive(friend.online);
            S2CFriendInfo other = friend;
            if (other.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                UIEventListener.Get(row).onClick = delegate (GameObject go) { OpenChat(other); };
            }
        }
        FriendGrid.Reposition();
        NGUITools.ClearChildren(InviteGrid.transform);
        GameObject invitePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Chat/ChatYaoqing", false, true, true);
        foreach (S2CFriendApply apply in Game.FriendMgr.BeiyaoqingList)
        {
            ChatYaoqing invite = NGUITools.AddChild(InviteGrid.gameObject, invitePrefab).GetComponent<ChatYaoqing>();
            invite.Init(apply);
            invite.ShowButtons();
        }
        InviteGrid.Reposition();
    }

    void Refresh()
    {
        InitChatManage(Opener);
    }

    void FriendUpdate(S2CFriendInfo friend)
    {
        InitChatManage(Opener);
    }

    void OpenChat(S2CFriendInfo friend)
    {
        GameObject ui = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Chat/ChatRoomChat", 0);
        if (ui == null)
        {
            return;
        }
        ui.GetComponent<ChatRoomChat>().InitChatRoom(gameObject, 4, friend.name, friend.role_id, string.Empty, friend.online ? 1 : 0, friend.name);
    }
}
