/*
 * Account window: Start shows a loading indicator and asks the server for bind info, and the reply
 * arrives through the bind-account event, which is handled only while the window is enabled. The
 * other buttons open the binding window, log out, open help or close the window.
 */
using UnityEngine;

public class AccountUI : MonoBehaviour {

	public UIButton bindBtn;

	void Awake () {
	}

	void OnEnable(){
		Singleton<Game>.Instance.OnBindAccountEvent +=setBindBtnState;
	}

	void OnDisable(){
		Singleton<Game>.Instance.OnBindAccountEvent -=setBindBtnState;
	}

	void Start () {
		LittleLoading.Open (999);
		GameSendMsg.C2SGetBindInfo ();
	}

	void Update () {
	}

	/// <summary>
	/// A positive isBind disables the bind button, zero enables it, and a negative value closes the
	/// window. The loading indicator closes in every case, even when no button is assigned.
	/// </summary>
	public void setBindBtnState(int isBind){
		LittleLoading.Close ();

		if (bindBtn != null) {
			if (isBind > 0) {
				bindBtn.isEnabled = false;
			} else if (isBind == 0) {
				bindBtn.isEnabled = true;
			} else if(isBind < 0){
				ClickCloseBtn ();
			}
		}

	}

	// 绑定帐号
	public void ClickBindAccount(){
		WorldUIMain.Instance.OpenWindows ("Prefabs/Pay/AccountUI_bing",false);
	}

	// 切换帐号
	public void ClickSwitchAccount(){
		Debug.Log ("点击切换");
		FunPlus_SDK.Instance.logout ();
	}

	// 新手帮助
	public void ClickNewGame(){
		FunPlus_SDK.Instance.OpenHelpShift ();
	}

	public void ClickCloseBtn(){
		WorldUIMain.Instance.CloseWindows (null);
	}
}
