/*
 * Sets up the login choice panel according to whether the account is bound, and routes its two
 * buttons. Create account opens the submit window. The sign button opens a warning window for an
 * unbound account, or logs a bound account out and reloads the Login scene.
 */
using System;
using UnityEngine;
using GameMessage.Private;
using LuaInterface;

/// <summary>
/// Login switch.登陆选项切换
/// </summary>
public class LoginSwitch : MonoBehaviour
{

    public UIButton CreatAccountBtn;                            //创建账户
    public UIButton SignBtn;                                    //登录/切换账户按钮
    public UILabel SignBtnLab;                                  //登录/切换账户label
    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        InitLoginSwitch();
    }


    /// <summary>
    /// 每帧刷新
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitLoginSwitch()
    {
        // IsBind 0 keeps both buttons and shows text 3104. Otherwise the create button is hidden,
        // and the sign button moves to (0, -95) to fill the gap.
        if (Singleton<Game>.Instance.IsBind == 0)
        {
            SignBtnLab.text = ExlDataMgr.GetText(3104);
        }
        else
        {
            CreatAccountBtn.gameObject.SetActive(false);
            SignBtn.transform.localPosition = new Vector3(0, -95, 0);
            SignBtnLab.text = ExlDataMgr.GetText(3113);
        }
    }
    /// <summary>
    /// 点击创建账户按钮
    /// </summary>
    public void ClickCreatAccountBtn()
    {
        WorldUIMain.Instance.OpenUIWindow("Prefabs/LoginPrefab/LoginSubmit", 0);
    }
    /// <summary>
    /// 点击登录/切换账户按钮
    /// </summary>
    public void ClickSignBtn()
    {
        if (Singleton<Game>.Instance.IsBind == 0)
        {
            WorldUIMain.Instance.OpenUIWindow("Prefabs/LoginPrefab/LoginWarning", 0);
        }
        else
        {
            // Local data is cleared and the game reinitialized before the logout message is sent.
            // Then the Login scene reloads from scratch.
            Singleton<Game>.Instance._EnterGamed = false;
            Singleton<Game>.Instance.ClearLocalData_bw();
            System.GC.Collect();
            Singleton<Game>.Instance.InitGame_bw();
            GameSendMsg.LoginOut();
            UnityEngine.Application.LoadLevel("Login");
        }
    }

}
