/*
 * Stretches the clip region of the selected march panel by how much the window is taller than a
 * 960-unit reference. OnEnable measures the gap between the top and bottom markers, SelectPanel
 * picks one of panels 2 to 6, and ResetMarchPanel applies the extra height to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CitySetPlanelRenderer : MonoBehaviour {
    
    public GameObject WindowTopPos;
    public GameObject WindowBottomPos;
    public GameObject BuffBt;
    public UIPanel MarchPanelOne;
    public UIPanel MarchPanelTwo;
    public UIPanel MarchPanelThree;
    public UIPanel MarchPanelFour;
    public UIPanel MarchPanelFive;
    public UIPanel MarchPanelSix;

    public static CitySetPlanelRenderer Instance;

    /// <summary>
    /// Extra height beyond InitHeight, measured in OnEnable. A value of 0 turns off all adjustment.
    /// </summary>
    private float Dvalue;
    private readonly int InitHeight = 960;
    /// <summary>
    /// Each panel's clip as first seen, so repeated resets start from it instead of growing the
    /// region again.
    /// </summary>
    private readonly Dictionary<UIPanel, Vector4> _baseClips = new Dictionary<UIPanel, Vector4>();

    public void ResetMarchPanel()
    {
        if(Dvalue !=0 && _chachePanel!=null)
        {
            Vector4 clip;
            if (!_baseClips.TryGetValue(_chachePanel, out clip))
            {
                clip = _chachePanel.baseClipRegion;
                _baseClips[_chachePanel] = clip;
            }
            // The NGUI clip is (centre x, centre y, width, height). Adding Dvalue to the height
            // and lowering the centre by half keeps the top edge fixed. Example: (0,0,500,400)
            // with Dvalue 140 becomes (0,-70,500,540), top still at 200.
            _chachePanel.baseClipRegion = new Vector4(clip.x,
            clip.y - Dvalue / 2, clip.z, clip.w + Dvalue);
        }
    }
	void Awake () 
	{
	    Instance = this;
	}
	void Start () 
    {
	}
    UIPanel _chachePanel;
    public void SelectPanel(int panelIndex)
    {
        // Panel 1 and unknown indexes leave this null, so no panel is adjusted.
        _chachePanel = null;
        if (Dvalue == 0)
            return;
        switch (panelIndex)
        {
            case 1:
                break;
            case 2:
                _chachePanel = MarchPanelTwo;
                ResetMarchPanel();
                break;
            case 3:
                _chachePanel = MarchPanelThree;
                ResetMarchPanel();
                break;
            case 4:
                _chachePanel = MarchPanelFour;
                ResetMarchPanel();
                break;
            case 5:
                _chachePanel = MarchPanelFive;
                ResetMarchPanel();
                break;
            case 6:
                _chachePanel = MarchPanelSix;
                ResetMarchPanel(); 
                break;
        }
    }

    void OnEnable()
    {
	    // Example: top at y 600 and bottom at -500 give 1100 - 960 = 140. A shorter window gives a
	    // negative value, which shrinks the clip.
	    Dvalue = WindowTopPos.gameObject.transform.localPosition.y - WindowBottomPos.gameObject.transform.localPosition.y -
	                  InitHeight;
    }
}
