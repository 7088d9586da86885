using net_pb;
using UnityEngine;

/// <summary>
/// A button of the city queue column for one group: how many of its slots are busy and, while
/// IsShow, the progress of the queue that ends last. The queue's length is taken as the time
/// left when the button first sees it.
/// </summary>
public class CityTimeBtn : MonoBehaviour
{
    public bool IsShow;
    public UISlider _LineSpr;
    public UISprite _UpPic;
    public UILabel _TextNum;

    private PBQueueTimeInfo info;
    private long span;

    public void SetTime(PBQueueTimeInfo queue)
    {
        if (queue != info)
        {
            info = queue;
            span = 0;
        }
    }

    /// <summary>
    /// "busy/slots", e.g. "1/2".
    /// </summary>
    public void SetTextNum(int busy, int slots)
    {
        _TextNum.text = busy + "/" + slots;
    }

    void Update()
    {
        if (!IsShow || info == null)
        {
            return;
        }
        long left = info.finalTime - Game.GetServerTimeMs() / 1000;
        if (left < 0)
        {
            left = 0;
        }
        if (left > span)
        {
            span = left;
        }
        _LineSpr.value = span > 0 ? 1f - (float)left / span : 1f;
    }
}
