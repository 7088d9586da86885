using UnityEngine;

/// <summary>
/// Each button starts binding through the SDK; nothing here waits for a result.
/// </summary>
public class BindAccountUI : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}

	void OnEnable(){
	}

	void OnDisable(){
	}

	// Update is called once per frame
	void Update () {
	}

	public void ClickGooglePlus(){
		FunPlus_SDK.Instance.bindGoogle ();
	}

	public void ClickFacebook(){
		FunPlus_SDK.Instance.bindFacebook ();
	}

	public void ClickEmail(){
		FunPlus_SDK.Instance.bindEmail ();
	}

	public void ClickCloseBtn(){
		WorldUIMain.Instance.CloseWindows (null);
	}
}
