/*
 * Warning panel whose only action opens the LoginSignIn window through WorldUIMain. The frame
 * methods are empty.
 */
using UnityEngine;

public class LoginWarning : MonoBehaviour
{

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// 每帧刷新
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// 点击取消按钮
    /// </summary>
    public void ClickLoginBtn()
    {
        WorldUIMain.Instance.OpenUIWindow("Prefabs/LoginPrefab/LoginSignIn", 0);
    }
}
