using net_pb;
using UnityEngine;

/// <summary>
/// The friend list of the chat screen: one row a friend (from RowTemplate: Name, Power and Online
/// labels) in the order of Game.FriendMgr.FriendList. A click on another player's row opens the
/// private chat with them (ChatRoomChat, type 4).
/// </summary>
public class ChatManage : MonoBehaviour
{
    public UIGrid FriendGrid;
    public GameObject RowTemplate;

    /// <summary>
    /// The window that opened the list, or null.
    /// </summary>
    public GameObject Opener;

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
