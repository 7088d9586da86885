/*
 * A prompt whose OK button opens the stronghold rename window and hands that window this prompt's
 * GameObject. The close button closes the current UI window.
 */
using UnityEngine;
using net_pb;
using msg_error;
using Mono.Xml;

public class ChatChangeNameTips : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ClickOk()
    {
        GameObject Obj = WorldUIMain.Instance.OpenUIWindow("Prefabs/Base/StrongholdChangeName", 0);
        if (Obj == null)
        {
            return;
        }
        StrongholdChangeName mFortSetting = Obj.GetComponent<StrongholdChangeName>();
        mFortSetting.StrongholdUI = this.gameObject;
    }
    // 点击关闭按钮
    public void ClickClose()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }
}
