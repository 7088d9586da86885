// Stand-in for the NGUI widget kit: UIRect, the anchored rectangle under widgets and panels.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>One side's anchor: the side sits at <c>relative</c> (0 = the target's near side,
    /// 1 = its far side) of the target's rectangle, plus <c>absolute</c> pixels.</summary>
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        internal UIRect rect;

        public AnchorPoint()
        {
        }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    bool mAnchorsCached;

    public abstract float alpha { get; set; }

    /// <summary>The space the sides are measured in.</summary>
    internal abstract Transform SideSpace { get; }

    /// <summary>The rectangle (left, bottom, right, top) in <see cref="SideSpace"/>.</summary>
    internal abstract void GetSides(out float left, out float bottom, out float right, out float top);

    internal abstract void SetSides(float left, float bottom, float right, float top);

    bool isAnchored
    {
        get
        {
            return leftAnchor.target != null || rightAnchor.target != null
                || bottomAnchor.target != null || topAnchor.target != null;
        }
    }

    /// <summary>Anchors every side to <paramref name="t"/>'s rectangle where the rect is now.</summary>
    public void SetAnchor(Transform t)
    {
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
        leftAnchor.relative = 0f;
        rightAnchor.relative = 1f;
        bottomAnchor.relative = 0f;
        topAnchor.relative = 1f;
        ResetAnchors();
        if (t == null)
        {
            return;
        }
        GetSides(out float l, out float b, out float r, out float top);
        leftAnchor.absolute = (int)Math.Round(l - AnchorSide(leftAnchor, true));
        rightAnchor.absolute = (int)Math.Round(r - AnchorSide(rightAnchor, true));
        bottomAnchor.absolute = (int)Math.Round(b - AnchorSide(bottomAnchor, false));
        topAnchor.absolute = (int)Math.Round(top - AnchorSide(topAnchor, false));
    }

    /// <summary>Reads the anchor targets again (after a target was changed).</summary>
    public void ResetAnchors()
    {
        mAnchorsCached = true;
        CacheAnchor(leftAnchor);
        CacheAnchor(rightAnchor);
        CacheAnchor(bottomAnchor);
        CacheAnchor(topAnchor);
    }

    /// <summary>Moves and sizes the rect to where its anchors put it.</summary>
    public void UpdateAnchors()
    {
        if (!mAnchorsCached)
        {
            ResetAnchors();
        }
        if (!isAnchored)
        {
            return;
        }
        GetSides(out float l, out float b, out float r, out float t);
        float width = r - l, height = t - b;
        bool hasL = leftAnchor.target != null, hasR = rightAnchor.target != null;
        bool hasB = bottomAnchor.target != null, hasT = topAnchor.target != null;
        if (hasL) l = AnchorSide(leftAnchor, true) + leftAnchor.absolute;
        if (hasR) r = AnchorSide(rightAnchor, true) + rightAnchor.absolute;
        if (hasB) b = AnchorSide(bottomAnchor, false) + bottomAnchor.absolute;
        if (hasT) t = AnchorSide(topAnchor, false) + topAnchor.absolute;
        if (hasL && !hasR) r = l + width;
        if (hasR && !hasL) l = r - width;
        if (hasB && !hasT) t = b + height;
        if (hasT && !hasB) b = t - height;
        SetSides(l, b, r, t);
    }

    /// <summary>Called when the rect's parent changes: its anchor targets are read again before the next update.</summary>
    internal void ParentChanged()
    {
        mAnchorsCached = false;
    }

    /// <summary>The world rectangle, for rects anchored to this one.</summary>
    internal void GetWorldSides(out float left, out float bottom, out float right, out float top)
    {
        GetSides(out float l, out float b, out float r, out float t);
        Vector3 a = NGUITools.ToAncestor(SideSpace, null, new Vector3(l, b, 0f));
        Vector3 c = NGUITools.ToAncestor(SideSpace, null, new Vector3(r, t, 0f));
        left = a.x;
        bottom = a.y;
        right = c.x;
        top = c.y;
    }

    protected virtual void Update()
    {
        if (isAnchored)
        {
            UpdateAnchors();
        }
    }

    void CacheAnchor(AnchorPoint ap)
    {
        ap.rect = ap.target != null ? ap.target.GetComponent<UIRect>() : null;
    }

    /// <summary>Where the anchor puts its side, before the absolute offset, in <see cref="SideSpace"/>.</summary>
    float AnchorSide(AnchorPoint ap, bool horizontal)
    {
        float near, far;
        if (ap.rect != null && ap.rect.transform == ap.target)
        {
            ap.rect.GetWorldSides(out float l, out float b, out float r, out float t);
            Vector3 lo = NGUITools.FromWorld(SideSpace, new Vector3(l, b, 0f));
            Vector3 hi = NGUITools.FromWorld(SideSpace, new Vector3(r, t, 0f));
            near = horizontal ? lo.x : lo.y;
            far = horizontal ? hi.x : hi.y;
        }
        else
        {
            Vector3 p = NGUITools.FromWorld(SideSpace, NGUITools.ToAncestor(ap.target, null, Vector3.zero));
            near = far = horizontal ? p.x : p.y;
        }
        return near + (far - near) * ap.relative;
    }
}
