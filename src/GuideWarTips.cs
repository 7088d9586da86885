/*
 * Reveals three tip sections (top, centre and bottom) one per click, then widens each section's
 * clipping panel frame by frame before showing its title and text. ClickPanel activates the next
 * hidden section. The TweenOver methods set ShowState to the highest section whose tween has
 * ended. Update grows every panel up to that index and returns ShowState to 0 once the labels of
 * all sections so far are shown.
 */
using UnityEngine;

public class GuideWarTips : MonoBehaviour
{
    public GameObject UpObj;
    public GameObject CenterObj;
    public GameObject BottomObj;

    public UIPanel UPPanel;
    public UIPanel CenterPanel;
    public UIPanel BottomPanel;

    public UILabel UpDes;
    public UILabel CenterDes;
    public UILabel BottomDes;

    public UILabel UpTitle;
    public UILabel CenterTitle;
    public UILabel BottomTitle;

    public UIAnimationCtrl AnimationCtrl; 
    float FromSize1 = 0;
    float FromSize2 = 0;
    float FromSize3 = 0; 

    float OverSize1 = 700;
    float OverSize2 = 600;
    float OverSize3 = 860;
    float Speed = 20;
    /// <summary>
    /// Acts as a high-water mark: a value of 3 also keeps growing panels 1 and 2 if they are not
    /// done.
    /// </summary>
    int ShowState; //1:OverSize1;2:OverSize2;3:OverSize3;0:not over


    void Awake()
    {
        AnimationCtrl.SetDepth(50);
        Reset();
    }
    void Reset()
    {
        UpObj.SetActive(false);
        CenterObj.SetActive(false);
        BottomObj.SetActive(false);

        UpDes.gameObject.SetActive(false);
        CenterDes.gameObject.SetActive(false);
        BottomDes.gameObject.SetActive(false);

        UpTitle.gameObject.SetActive(false);
        CenterTitle.gameObject.SetActive(false);
        BottomTitle.gameObject.SetActive(false);

        // Widths restart at zero so each panel grows from nothing.
        FromSize1 = 0;
        FromSize2 = 0;
        FromSize3 = 0;
    }
    public void ClickPanel()
    {
        if (!UpObj.activeSelf)
        {
            UpObj.SetActive(true);
        }
        else if (!CenterObj.activeSelf)
        {
            CenterObj.SetActive(true);
        }
        else if (!BottomObj.activeSelf)
        {
            BottomObj.SetActive(true);
        }
        else if (ShowState == 0)
        { 
            //所有都播放完毕
        }
    }
    public void TweenOver1()
    {
        ShowState = 1;
    }
    public void TweenOver2()
    {
        ShowState = 2;
    }
    public void TweenOver3()
    {
        ShowState = 3;
    }
    public void Update()
    {
        if (ShowState == 0)
            return;
        if (ShowState >= 1)
        {
            // Width grows by 20 per frame. The top panel is set at 0, 20 and so on up to 680, and
            // on the 36th frame, when the width reaches 700, its labels are shown. The centre
            // takes 30 growth frames to reach 600 and the bottom takes 43 to reach 860.
            if (FromSize1 < OverSize1)
            {
                UPPanel.SetRect(-15, 40, FromSize1, 200);
                FromSize1 += Speed;
            }
            else
            {
                if(!UpDes.gameObject.activeSelf)
                {
                    UpDes.gameObject.SetActive(true);
                    UpTitle.gameObject.SetActive(true);
                }
                if (ShowState == 1)
                    ShowState = 0;
            }
        }
        if (ShowState >= 2)
        {
            if (FromSize2 < OverSize2)
            {
                CenterPanel.SetRect(-15, -40, FromSize2, 200);
                FromSize2 += Speed;
            }
            else
            {
                if (!CenterDes.gameObject.activeSelf)
                {
                    CenterDes.gameObject.SetActive(true);
                    CenterTitle.gameObject.SetActive(true);
                }
                // State 2 stays non-zero until the top labels are shown too, since panel 1 may
                // still be growing under state 2.
                if (ShowState == 2 && UpDes.gameObject.activeSelf)
                {
                    ShowState = 0;
                }
            }
        }
        if (ShowState >= 3)
        {
            if (FromSize3 < OverSize3)
            {
                BottomPanel.SetRect(-15, -100, FromSize3, 300);
                FromSize3 += Speed;
            }
            else
            {
                if (!BottomDes.gameObject.activeSelf)
                {
                    BottomDes.gameObject.SetActive(true);
                    BottomTitle.gameObject.SetActive(true);
                }
                if (ShowState == 3 && UpDes.gameObject.activeSelf && CenterDes.gameObject.activeSelf)
                {
                    ShowState = 0;
                }
            }
        }
    }
	
}
