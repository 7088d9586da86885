using net_pb;
using UnityEngine;

/// <summary>
/// The friend list of the chat screen: one row a friend (from RowTemplate: Name, Power and Online
/// labels) in the order of Game.FriendMgr.FriendList.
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
        }
        FriendGrid.Reposition();
    }
}
