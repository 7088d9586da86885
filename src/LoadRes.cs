/*
 * Shows a marker icon with an optional progress slider for a world land resource. InitResLoad
 * picks the look from a type code and stores the land data. Update then polls a matching march
 * entry and turns its current and target time into the slider's fill. No progress is shown until
 * InitResLoad has supplied data whose resource is in state 2.
 */
using UnityEngine;
using net_pb;

public class LoadRes : MonoBehaviour
{
    public UISlider LoadSlider;
    public UISprite ForeGround;
    public UITexture texture;

    WorldLandData myData;

    int thistype;
    void Awake()
    {
        LoadSlider.value = 0f;
    }

    void Start()
    {
    }

    /// <summary>
    /// Type 0 shows only the icon, without a slider. Types 1, 2 and 3 each set their own foreground
    /// color and icon texture. Any other nonzero type shows the slider but keeps the existing color
    /// and texture.
    /// </summary>
    public void InitResLoad(int type, WorldLandData data = null)
    {
        thistype = type;
        if (type != 0)
        {
            LoadSlider.gameObject.SetActive(true);
            texture.gameObject.SetActive(true);
        }
        else
        {
            LoadSlider.gameObject.SetActive(false);
            texture.gameObject.SetActive(true);

        }
        if (type == 1)
        {
            ForeGround.color = new Color(0f / 255, 193f / 255, 255f / 255, 255f / 255);
            texture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/SJ-biaojilan", false, true, true);
        }
        else if (type == 2)
        {
            ForeGround.color = new Color(12f / 255, 255 / 255f, 67f / 255, 255f / 255);
            texture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/SJ-biaojilv", false, true, true);
        }
        else if (type == 3)
        {
            ForeGround.color = new Color(238f / 255, 0f / 255, 0f / 255, 255f / 255);
            texture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/SJ-biaojihong", false, true, true);
        }

        texture.MakePixelPerfect();
        myData = data;

    }

    /// <summary>
    /// Each null or state check returns early, so missing data leaves the slider where it was,
    /// starting at 0 from Awake.
    /// </summary>
    void Update()
    {
        if (myData == null)
        {
            return;
        }
        if (myData.res == null)
        {
            return;
        }
        if (myData.res.state != 2)
        {
            return;
        }
        PBMarchInfo info = null;
        // Type 1 looks up the player's own battle marches. Every other type uses the world's
        // cached marches at the same point.
        if (thistype == 1)
        {
            info = Game.MyMarchListMgr.GetBattleMarchByIndex(myData.res.point.x, myData.res.point.y, 5);
        }
        else
        {
            info = World.Instance.GetCachedMarchByIndex(myData.res.point.x, myData.res.point.y, 5);
           
        }

        if (info != null)
        {
            // Only a march in state 5 updates the slider.
            if (info.state != 5)
            {
                return;
            }
            // A getCount of 0 fills the bar completely, whatever the time values are.
            if (info.getCount == 0)
            {
                LoadSlider.value = 1;
            }
            else if (info.curTime <= info.targetTime)
            {
                // Example: curTime 30 and targetTime 120 give 0.25. Once curTime passes
                // targetTime, the last value stays.
                LoadSlider.value = (float)(info.curTime) / (float)(info.targetTime);
            }
        }
    }
     
}
