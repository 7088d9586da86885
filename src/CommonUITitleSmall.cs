/*
 * Small title bar whose close button closes the last panel opened through WorldUIMain. Init and
 * ChangeTitle set the text when a label exists and store StrategyId. InitChangeColor sets the text
 * and font size 26 but leaves StrategyId alone, and RenameCloseBtn renames the close button.
 */
using UnityEngine;

public class CommonUITitleSmall: MonoBehaviour
{
    public UILabel TitleLab;
    public GameObject CloseBtn;
    [HideInInspector]
    public int StrategyId = 0;
    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = go => WorldUIMain.Instance.CloseLastUIPanel();
    }
    public void Init(string name, int strategyid = 0, bool isShowHelp = false)
    {
        if (TitleLab != null)
        {
            TitleLab.text = name;
        }
        StrategyId = strategyid;
    }
    public void InitChangeColor(string name)
    {
        if (TitleLab != null)
        {
            TitleLab.text = name;
            TitleLab.fontSize = 26;
        }
    }
    public  void ChangeTitle(string name, int strategyid = 0, bool isShowHelp = false)
    {
        if (TitleLab != null)
        {
            TitleLab.text = name;
        }
        StrategyId = strategyid;
    }
    public void RenameCloseBtn()
    {
        CloseBtn.name = "Closebutton";
    }
}
