/*
 * Shows a description tip while the object is pressed: ClickDown opens it through DesTipMgr
 * anchored to this object at offset (30, 7, 0), and ClickUP closes it. The index field selects the
 * tip content in ShowDes.
 */
using UnityEngine;

public class DockClickTips : MonoBehaviour
{
    public int index;
   
    public void ClickUP()
    {

        DesTipMgr.CloseTip();
    }

    void ShowDes()
    {
        string content = string.Empty;
        // Indexes outside 1 to 6 keep the initial string.Empty.
        switch (index)
        {
            case 1:
                content = string.Empty;
                break;
            case 2:
                content = string.Empty;
                break;

            case 3:
                content = string.Empty;
                break;

            case 4:
                content = string.Empty;
                break;

            case 5:
                content = string.Empty;
                break;

            case 6:
                content = string.Empty;
                break;
        }
        DesTipMgr.OnenTip(string.Empty, content, this.gameObject, new Vector3(30, 7, 0), false,true);
    }

    public void ClickDown()
    {
        
        ShowDes();
    }
}
