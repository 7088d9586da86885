/*
 * Shows one entry in a friend-invite list. Init loads the head icon and the name label from a
 * friend-apply message and stores its invite and user ids. ShowButtons then reveals the controls
 * for a received invite, and ShowButtons2 reveals them for a sent one. The click handlers send
 * accept, reject or revoke requests with the stored invite id.
 */
using UnityEngine;
using net_pb;

public class ChatYaoqing : MonoBehaviour
{
    public GameObject Accept;
    public GameObject Refuse;
    public GameObject Revoke;

    public UITexture photo;
    public UILabel des;

	/// <summary>
	/// Invite id from the last Init call, used by every request handler and by the photo window.
	/// </summary>
	private long id = 0; 
    private string Avatar = null;
    /// <summary>
    /// Set only by ShowButtons, so the photo opens the player window only for received invites.
    /// </summary>
    private bool CanClick = false;

    void Awake()
    {
        CanClick = false;
    }
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

    long UserId = 0;
    public void Init(S2CFriendApply friend)
    {
        UserId = friend.user_id;
        Avatar = friend.avatar;
        string strPath = ("Textures/HeadIcons/" + friend.avatar);
        photo.mainTexture = Resources.Load(strPath) as Texture;

        id = friend.invite_id;
        // With a tag the label reads "[tag]name", while an empty tag shows the name alone.
        if (friend.alliance_Tag != string.Empty)
        {
            des.text = "[" + friend.alliance_Tag + "]" + friend.name;
        }
        else
        {
            des.text = friend.name;
        }
    }

    public void ShowButtons()     //收到申请
    {
        Accept.SetActive(true);
        Refuse.SetActive(true);
        CanClick = true;
    }
    public void ShowButtons2()     //发给对方邀请
    {
        Revoke.SetActive(true);
    }

    private void ClickAccept()
    {
        GameSendMsg.C2SFriendAccept(id);
    }
    private void ClickRefuse()
    {
        GameSendMsg.C2SFriendReject(id);
    }
    private void ClickRevoke()
    {
        GameSendMsg.C2SFriendRevoke(id);
    }
    public void ClickPhoto()
    {
        // Clicks are ignored until ShowButtons has run.
        if (false == CanClick)
        {
            return;
        }
        GameObject RoleOtherAttrbuteUI = WorldUIMain.Instance.OpenUIWindow("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute", 0);
        if (RoleOtherAttrbuteUI == null)
        {
            return;
        }
        RoleOtherAttrbute RoleOtherAttr = RoleOtherAttrbuteUI.GetComponent<RoleOtherAttrbute>();
        RoleOtherAttr.InitOtherAttrbute(id, UserId, true, true);
    }
}
