/*
 * When pressed, snaps both queue button groups back to their reset positions, also resets each
 * group's button positions when its tween flag is not 1, and then hides the panel.
 */
using UnityEngine;

public class QueuePanelClose : MonoBehaviour {
    public GameObject panel;
    int _btnindex;
    CityTimeBtn _tween;
    public void Set(int btnindex, CityTimeBtn tween)
    {
        _btnindex = btnindex;
        _tween = tween;
    }

    void OnPress()
    {
        QueueTimeUI.Instance.CityTimeBT.AllResetPostion();
        QueueTimeUI.Instance.queueTimeBattleUi.AllResetPostion();

        // A flag of 1 marks a group as open, so its buttons keep their open positions.
        if (QueueTimeUI.Instance.queueTimeTween.flag != 1)
        {
            QueueTimeUI.Instance.CityTimeBT.AllResetBtPostion();
        }
        if (QueueTimeUI.Instance.queueTimeBattle.flag != 1)
        {
            QueueTimeUI.Instance.queueTimeBattleUi.AllResetBtPostion();
        }
        panel.gameObject.SetActive(false);
    }

}
