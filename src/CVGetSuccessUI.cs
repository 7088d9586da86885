/*
 * Shows a popup for a newly obtained carrier, animates it in, and closes it after a delay or on a
 * click. Awake publishes the component in the static Instance field, Start runs the intro tweens,
 * and Init fills the name, quality colours, head image, head mesh material and country icon from a
 * CV data row. The scale tween's finish callback chains the steps: the intro ends in PlayClose,
 * and the fade-out ends in Close, which destroys the popup and advances the guide. The Scale flag
 * blocks OnClickClose during the intro and again once closing has begun.
 */
using System;
using UnityEngine;
using mibelor;
public class CVGetSuccessUI : MonoBehaviour
{

    public UILabel CVName;
    public UISprite CVPinZhiSpr;
    public UISprite CVPinZhiBg;
    public UITexture CVHeadTexture;
    public MeshRenderer CVHeadMesh;
    public UITexture CVCountryIcon;
	public TweenAlpha Ta;
	public TweenAlpha Ta2;
	public TweenAlpha Ta3;
	public TweenScale Ts;

    public GameObject TxAnimation;

    /// <summary>
    /// Set to true from the start of PlayTween until PlayClose, and again by CloseLight; while it
    /// is true, clicks on close are ignored.
    /// </summary>
    private bool Scale;


    private string headpath;
	public static CVGetSuccessUI Instance;
	void Awake()
	{
		CVGetSuccessUI.Instance = this;
	}

	void Start()
	{

		PlayTween();
	}

	public void Init(ExlRow line)
	{
		if (line != null)
		{
			CVName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVName).ToString());
			Int32 lv = (Int32)line.GetRowField(ExlField_CVData.CVQuality);
			SetLv(lv);
			CVName.color = Game.DockMgr.GetQualityColor(lv);
			CVPinZhiBg.color = AirItemList.GetqualityLineIcon(lv);
			headpath = line.GetRowField(ExlField_CVData.BodyRes).ToString();
			CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(headpath,false,true,true);

			// The same head path builds a material for the mesh using the named grey shader, in
			// addition to the UI texture above.
			this.CVHeadMesh.material = Singleton<MaterialMgr>.Instance.ObtainTextureMaterial_bw(headpath, true, "Unlit/Transparent Colored Hui");
			
			Int32 CountryId = (Int32)line.GetRowField(ExlField_CVData.CVCountry); 
			CVCountryIcon.mainTexture = ExlField_CVData.GetCountryBanner(CountryId);
		}
    }

    public void OnClickClose()
    {
        // Ignores the click during the intro or after CloseLight has run, so the fade-out cannot
        // be restarted while it plays.
        if (Scale == true)
        {
            return;
        } 
        CloseLight();
        // When Ts finishes, the method named here is called on eventReceiver, so the scale-out
        // ends by calling Close.
        Ts.callWhenFinished = "Close";
        Ts.eventReceiver = gameObject;
        Ta.from = 1.0f;
        Ta.to = 0;
        Ta.duration = 0.5f;
        Ta.delay = 0;
        Ta.ResetToBeginning();
        Ta.PlayForward();

        Ta2.from = 1.0f;
        Ta2.to = 0;
        Ta2.duration = 0.5f;
        Ta2.delay = 0;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        Ta3.from = 1.0f;
        Ta3.to = 0;
        Ta3.duration = 0.5f;
        Ta3.delay = 0;
        Ta3.ResetToBeginning();
        Ta3.PlayForward();

        Ts.delay = 0f;
        Ts.from = Vector3.one;
        Ts.to = Vector3.zero;
        Ts.duration = 0.5f;
        Ts.ResetToBeginning();
        Ts.PlayForward();
    }

    //设置该UI上卡片等级标记样式
    void SetLv(Int32 lv)
    {
        // Levels 2 to 5 map to the C, B, A and S badges; any other level leaves the sprite
        // unchanged.
        if (lv == 2)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_C";

        }
        if (lv == 3)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_B";
        }
        if (lv == 4)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_A";
        }
        if (lv == 5)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_S";
        }
    }

    //播放动画最开始时
    void PlayTween()
    {
        // Blocks OnClickClose until the scale-up has finished and PlayClose clears the flag.
        Scale = true;
        Ta.from = 0;
        Ta.to = 1;
        Ta.duration = 0.5f;

        Ts.from = Vector3.zero;
        Ts.to = Vector3.one;
        Ts.duration = 0.5f;

        // When the scale-up finishes, PlayClose is called on this object, which starts the closing
        // stage.
        Ts.callWhenFinished = "PlayClose";
        Ts.eventReceiver = gameObject;
        Ta.ResetToBeginning();
        Ts.ResetToBeginning();
        Ta.PlayForward();

        Ts.PlayForward();

        Ta2.from = 0;
        Ta2.to = 1.0f;
        // Ta2 and Ta3 fade in over 0.3 s, while Ta and Ts run for 0.5 s.
        Ta2.duration = 0.3f;
        Ta2.delay = 0.0f;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        Ta3.from = 0;
        Ta3.to = 1.0f;
        Ta3.duration = 0.3f;
        Ta3.delay = 0.0f;
        Ta3.ResetToBeginning();
        Ta3.PlayForward();
    }

    void PlayClose()
    {
        // In guide mode, the flag is cleared and the guide is advanced without any delayed fade,
        // so the popup stays until the player clicks close.
        if (UIGuideMgr.gettype() == true)
        {
            Scale = false;
            Game.C2CGuide();
            return;
        }
        Scale = false;
        Ts.callWhenFinished = "Close";
        Ts.eventReceiver = gameObject;
        Ta.from = 1.0f;
        Ta.to = 0;
        Ta.duration = 0.5f;
        // Each fade and the shrink wait 5 s, so the popup disappears about 5.5 s after the intro
        // ends unless the player clicks first.
        Ta.delay = 5;
        Ta.ResetToBeginning();
        Ta.PlayForward();

        Ta2.from = 1.0f;
        Ta2.to = 0;
        Ta2.duration = 0.5f;
        Ta2.delay = 5;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        Ts.delay = 5f;
        Ts.from = Vector3.one;
        Ts.to = Vector3.zero;
        Ts.duration = 0.5f;
        Ts.ResetToBeginning();
        Ts.PlayForward();

        // At 5 s, CloseLight hides the effect object and sets Scale so a click during the fade is
        // ignored.
        Invoke("CloseLight", 5);
    }

    void CloseLight()
    {
        Scale = true;
        TxAnimation.SetActive(false);
    }

    /// <summary>
    /// Destroys the popup, then advances the guide.
    /// </summary>
    void Close()
    {
        Destroy(gameObject);
        Game.C2CGuide();
    }
}
