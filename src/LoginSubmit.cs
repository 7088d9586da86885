/*
 * Panel script for account submission. Its submit button only writes a log line, and the name and
 * password inputs are exposed for the inspector but not read by this code.
 */
using UnityEngine;
using GameMessage.Private;
using LuaInterface;
public class LoginSubmit : MonoBehaviour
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
        Debug.Log("往服务器发消息");
    }
    private void LoginGameSuccess()
    {
        UnityEngine.Application.LoadLevel("Login");
    }
}
