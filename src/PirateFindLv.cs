/*
 * One selectable level row that stores its level and shows it as a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PirateFindLv : MonoBehaviour
{
    [HideInInspector]
    public int Level;
    public UILabel LvLabel;
    public void InitPirateFindLv(int lv)
    {
        Level = lv;
        LvLabel.text = ExlDataMgr.GetText(2147) + lv;
    }
}
