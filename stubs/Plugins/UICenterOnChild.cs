// Stand-in for the NGUI widget kit: UICenterOnChild, scrolls its scroll view so one child sits in the middle.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    /// <summary>Called when the scroll view has come to rest on the centred child.</summary>
    public SpringPanel.OnFinished onFinished;

    GameObject mCenteredObject;
    bool mStarted;

    /// <summary>The child that was last centred.</summary>
    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    void Start()
    {
        mStarted = true;
        Recenter();
    }

    void OnEnable()
    {
        if (mStarted)
        {
            Recenter();
        }
    }

    /// <summary>Centres the active child nearest the middle of the clip area.</summary>
    public void Recenter()
    {
        UIPanel panel = NGUITools.FindPanel(transform.parent);
        if (panel == null)
        {
            return;
        }
        Vector3 center = PanelCenter(panel);
        Transform closest = null;
        float best = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy)
            {
                continue;
            }
            Vector3 p = NGUITools.FromWorld(panel.transform, NGUITools.ToAncestor(t, null, Vector3.zero));
            float d = (p.x - center.x) * (p.x - center.x) + (p.y - center.y) * (p.y - center.y);
            if (d < best)
            {
                best = d;
                closest = t;
            }
        }
        if (closest != null)
        {
            CenterOn(closest);
        }
    }

    /// <summary>Scrolls so that <paramref name="target"/> glides into the middle of the clip area.</summary>
    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindPanel(transform.parent);
        if (panel == null || target == null)
        {
            return;
        }
        mCenteredObject = target.gameObject;
        Vector3 center = PanelCenter(panel);
        Vector3 p = NGUITools.FromWorld(panel.transform, NGUITools.ToAncestor(target, null, Vector3.zero));
        float dx = p.x - center.x, dy = p.y - center.y;
        UIScrollView sv = panel.GetComponent<UIScrollView>();
        if (sv != null)
        {
            if (!sv.canMoveHorizontally) dx = 0f;
            if (!sv.canMoveVertically) dy = 0f;
        }
        Transform pt = panel.transform;
        Vector3 pos = pt.localPosition;
        Vector3 s = pt.localScale;
        SpringPanel sp = SpringPanel.Begin(panel.gameObject,
            new Vector3(pos.x - dx * s.x, pos.y - dy * s.y, pos.z), springStrength);
        sp.onFinished = onFinished;
    }

    static Vector3 PanelCenter(UIPanel panel)
    {
        panel.GetSides(out float l, out float b, out float r, out float t);
        return new Vector3((l + r) * 0.5f, (b + t) * 0.5f, 0f);
    }
}
