/*
 * Drives the speech-bubble tip panel. A single static GameObject is loaded from a prefab on the
 * first open and reused after that, while the last awakened instance is kept in Instance and its
 * Back object in Backobj. OpenGuideTips and CloseGuideTips manage that shared object,
 * InitGuideTips sets its portrait and text, and Update keeps the background sized to the text.
 */
using UnityEngine;

public class GuideTips : MonoBehaviour {
	public UITexture Icon;
	public UILabel Title;
	public UILabel Des;
    public UISprite Bg;
    public UISprite Marker;
    public TweenScale TS;
    static public GameObject GuideTip;
    static public GuideTips Instance;
    public GameObject Back;
    static GameObject Backobj;
    bool ifPlayTweenOver;
    void Awake()
    {
        Instance = this;
        Back.SetActive(false);
        Backobj = Back;
    }
    void OnEnable()
    {
        PlayTween();
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        SetBgHight();
	}
    void SetBgHight()
    {

        // Above a label height of 90 the background follows the label with 31 units of padding;
        // otherwise it stays at 113. A 100-high label gives 131 and a 60-high one gives 113.
        if (Des.height > 90)
        {
            if (Bg.height != Des.height+31)
            {
                Bg.height = Des.height + 31;
            }
        }
        else
        {
            if (Bg.height != 113)
            {
                Bg.height = 113;
            }
        }
        
    }
    void PlayTween()
    {
        ifPlayTweenOver = false;
        Des.gameObject.SetActive(false);
        TS.ResetToBeginning();
        TS.PlayForward();
        // PlayTweenOver is called in the same step rather than when the tween ends, so the label
        // is shown again and clicks are accepted straight away.
        PlayTweenOver();
    }
    void SetMarker()
    {
        if (Marker.enabled)
        { 
            Marker.enabled = false;
        }
        else
        {
            Marker.enabled = true;
        }
    }
    void PlayTweenOver()
    {
        ifPlayTweenOver = true;
        Icon.color = Color.white;
        Des.gameObject.SetActive(true);
    }
    public static void OpenGuideTips(Vector3 newposition, float y)
    {
        if (Backobj != null)
        {
            Backobj.SetActive(true);
        }
        if (GuideTip == null)
        {
            GameObject obj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/GuideTips");
            GuideTip = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj);
        }
        else
        {
            GuideTip.SetActive(true);
        }
        GuideTip.transform.position = newposition;
        // The world position is set first so the tip lands in the parent's space. Then x and z are
        // zeroed and y is shifted by the given offset in local units.
        GuideTip.transform.localPosition = new Vector3(0,GuideTip.transform.localPosition.y + y, 0);
    }
    public static void CloseGuideTips()
    {
        if (GuideTip != null)
            Destroy(GuideTip);
        // Clearing the reference makes the next OpenGuideTips load a fresh prefab.
        GuideTip = null; 
    }
    public void PlayScale()
    {
    }
    public void InitGuideTips(string photo, string title, string des,bool AddNewTp = false)
    {
        if (photo != null)
            Icon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + photo);

        Des.text = des;
        if (AddNewTp)
        {
        }
    }
    void PlayEffect()
    {
        Des.gameObject.SetActive(true);
            TypewriterEffect twffect = Des.gameObject.AddComponent<TypewriterEffect>();
    }
    public void PlayOver()
    {
    }
    public void ClickTips()
    {
        if (!ifPlayTweenOver)
            return;
        if (!Des.gameObject.activeSelf)
            return;
        GameDebug.Log("点击了播放完了","MyDebug=");
    }
}
