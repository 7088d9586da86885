/*
 * Drives the progress slider of one battle formation button. SetTime stores the march info and
 * turns on IsShow, and from then on every frame sets the slider from that march's time fields.
 */
using UnityEngine;
using net_pb;

public class QueueTimeBattleButtonUI : MonoBehaviour
{
    public UISlider BtUpdateSilder;
    public GameObject IsClickIcon;
    public UISprite SpriteIcon;
    public UILabel _FormationText;
    public UISprite _LineSpr;

    int TagIndex;
    public float UptimeBegin;
    public float endTime;
    public bool IsShow = false;
    PBMarchInfo timeInfo;

    float AllTime;
    public void SetClick(bool setBool = false)
    {
        SpriteIcon.gameObject.SetActive(setBool);
    }
    public void SetTime(PBMarchInfo uptimeinfo)
    {
        IsShow = true;
        timeInfo = uptimeinfo;
        UptimeBegin = uptimeinfo.curTime;
        AllTime = uptimeinfo.targetTime;
    }
    void Update()
    {
        if (IsShow)
        {
            // Reads the stored object each frame, so changes to it appear without another SetTime
            // call. A curTime of 30 with a targetTime of 120 gives 0.25.
            BtUpdateSilder.value = timeInfo.curTime / timeInfo.targetTime;
        }
    }
}
