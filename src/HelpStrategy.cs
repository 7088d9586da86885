/*
 * Opens the strategy help panel for the help id of the parent title bar when its button is
 * clicked.
 */
using UnityEngine;

/// <summary>
/// 游戏内帮助按钮点击脚本
/// </summary>
public class HelpStrategy : MonoBehaviour
{
    private int helpId = 0;         //帮助ID

    private void OnClick()
    {
        //设置帮助ID
        if (transform.parent.GetComponent<CommonUITitleSmall>() != null)
        {
            // Reads the id from a small title first, falling back to CommonUITitle.
            helpId = transform.parent.GetComponent<CommonUITitleSmall>().StrategyId;
        }
        else
        {
            helpId = transform.parent.GetComponent<CommonUITitle>().StrategyId;
        }
        //Window具有不同ID不允许重复开启，所以只需有实例脚本即返回，无实例脚本到这里显示即可
        if (transform.root.GetComponentInChildren<StrategyUI>() == null && helpId != -1)
        {
            // Opens only when no StrategyUI is under this root and the id is not -1; Init then
            // shows that id.
            GameObject gui = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Strategy/StrategyPanel");

            gui.GetComponent<StrategyUI>().Init(helpId);
        }
    }
}
