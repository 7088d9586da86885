/*
 * Comment entry dialog. Each frame, Update strips newlines and '|' from the text and enforces a
 * width budget of 120 units. A character above code 255 counts as 2 and any other as 1. Sending
 * posts the text to the stored alliance id, and the post-success event closes the dialog.
 */
using UnityEngine;

public class AllianceLeaveMessageInput : MonoBehaviour 
{
	public UIInput LeaveMessageInput;
	public UILabel LabNum;
    public long AllianceId;

    public GameObject ALeaveMessageObj;

	// Use this for initialization
	void Awake()
	{
		// Adds a title bar at runtime from the shared CommonUITitleSmall prefab.
		GameObject titleName = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true);
		NGUITools.AddChild(gameObject, titleName).GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(117),0,false);
	}

	void OnEnable()
	{
        Game.Instance.AlliancePostCommentSuccess += PostCommentUpdate;
	}

	void OnDisable()
	{
        Game.Instance.AlliancePostCommentSuccess -= PostCommentUpdate;		
	}
	
	
	//限制文字长度
	void Update()
	{
		LeaveMessageInput.value = LeaveMessageInput.value.Replace("\n", string.Empty);
		LeaveMessageInput.value = LeaveMessageInput.value.Replace("|", string.Empty);
		int length = 0;
		foreach (char word in LeaveMessageInput.value.ToCharArray())
		{
			// For example, 50 ASCII letters plus 30 characters above code 255 count as 110.
			if( System.Convert.ToInt32(word) > 255)
   			{
   				 length+=2;
   			}
   			else
   			{
   				 length++;
   			}
		}
		if(length > 120)
		{
			// Over budget, one trailing character is removed per frame, and the counter label
			// keeps its last value until the text fits again.
			LeaveMessageInput.value = LeaveMessageInput.value.Substring(0,LeaveMessageInput.value.Length-1);
		}
		else
		{
			LabNum.text = length.ToString() + "/120";
		}
	}

    public void InitInfo(long AId, GameObject obj)
    {
        AllianceId = AId;

		ALeaveMessageObj = obj;
    }

    private void PostCommentUpdate(net_pb.PBAllianceComment comment)
	{
		LittleLoading.Close();
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
	}
	
	void ClickMessageBtnBtn()
	{
		// Empty text sends nothing. Nothing stops a second send while the spinner is open.
		if(LeaveMessageInput.value != string.Empty)
		{
			GameSendMsg.AlliancePostComment(AllianceId.ToString(),LeaveMessageInput.value);
			LittleLoading.Open(10f);		
		}
	}
	
	void ClickCancelBtn()
	{
		LeaveMessageInput.value = string.Empty;
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
	}
}
