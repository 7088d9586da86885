/*
 * Shows a message naming the blocked player, and closes the current window on Close.
 */
using UnityEngine;

public class ChatBlockSuccess : MonoBehaviour {
    public UILabel Des;

    public void InitDes(string des)
    {
        Des.text = "您已成功屏蔽玩家 " + des;
    }
	public void Close()
    {
        WorldUIMain.Instance.CloseWindows();
    }
}
