/*
 * Backs the sign-in panel. The submit button opens the LoginSubmit window through WorldUIMain, and
 * the login button only writes a log line. The name and password inputs are exposed for the
 * inspector but not read here.
 */
using UnityEngine;
using GameMessage.Private;
using LuaInterface;


/// <summary>
/// Login sign in.登陆注册
/// </summary>
public class LoginSignIn : MonoBehaviour
{

    public UIInput InputUserName;
    public UIInput InputPwd;



    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 点击提交按钮
    /// </summary>
    public void ClickSubmitBtn()
    {
        WorldUIMain.Instance.OpenUIWindow("Prefabs/LoginPrefab/LoginSubmit", 0);
    }
    /// <summary>
    /// 点击登录按钮
    /// </summary>
    public void ClickLoginBtn()
    {
        Debug.Log("往服务器发消息");
    }
    private void LoginGameSuccess()
    {
        UnityEngine.Application.LoadLevel("Login");
    }

}
