using net_pb;
using UnityEngine;

/// <summary>
/// The march that the speed-up items of the item window are for: its commander, the time left on
/// its way counted down, and a bar filling up.
/// </summary>
public class QueueTimeMarchInItem : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel TimeLab;
    public UISlider TimeBar;

    public PBMarchInfo March;

    private float shownAt;

    public void InitPBMarchInfo(PBMarchInfo march)
    {
        March = march;
        shownAt = Time.time;
        NameLab.text = march.heroName;
        Show();
    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += MarchChange;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= MarchChange;
    }

    /// <summary>
    /// The server told a change of the march shown (a speed-up): its new time left shows.
    /// </summary>
    private void MarchChange(PBMarchInfo march)
    {
        if (March != null && march.marchId == March.marchId)
        {
            InitPBMarchInfo(march);
        }
    }

    private void Update()
    {
        Show();
    }

    private void Show()
    {
        if (March == null)
        {
            return;
        }
        float gone = March.curTime + (Time.time - shownAt);
        float left = Mathf.Max(0f, March.targetTime - gone);
        TimeLab.text = Mathf.CeilToInt(left).ToSmartTimeFormatString();
        TimeBar.value = March.targetTime <= 0f ? 1f : Mathf.Clamp01(gone / March.targetTime);
    }
}
