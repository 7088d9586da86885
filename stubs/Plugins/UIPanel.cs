// Stand-in for the NGUI widget kit: UIPanel, the container that orders, fades and clips its widgets.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] int mDepth;
    [SerializeField] float mAlpha = 1f;
    /// <summary>The clip rectangle: centre (x, y) and size (z, w) in the panel's space; a zero size clips nothing.</summary>
    [SerializeField] Vector4 mClipRange;
    /// <summary>How far the clip rectangle is shifted by scrolling.</summary>
    [SerializeField] Vector2 mClipOffset;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }

    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    internal Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    internal bool hasClipping
    {
        get { return mClipRange.z > 0f && mClipRange.w > 0f; }
    }

    /// <summary>Sets the clip rectangle from its bottom-left corner and size.</summary>
    public void SetRect(float x, float y, float width, float height)
    {
        mClipRange = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
    }

    internal override Transform SideSpace
    {
        get { return transform; }
    }

    /// <summary>The clip rectangle as the scroll leaves it; without clipping, the screen around the panel.</summary>
    internal override void GetSides(out float left, out float bottom, out float right, out float top)
    {
        float cx, cy, w, h;
        if (hasClipping)
        {
            cx = mClipRange.x + mClipOffset.x;
            cy = mClipRange.y + mClipOffset.y;
            w = mClipRange.z;
            h = mClipRange.w;
        }
        else
        {
            cx = mClipOffset.x;
            cy = mClipOffset.y;
            w = Screen.width;
            h = Screen.height;
        }
        left = cx - w * 0.5f;
        right = cx + w * 0.5f;
        bottom = cy - h * 0.5f;
        top = cy + h * 0.5f;
    }

    internal override void SetSides(float left, float bottom, float right, float top)
    {
        mClipRange = new Vector4((left + right) * 0.5f - mClipOffset.x, (bottom + top) * 0.5f - mClipOffset.y,
            right - left, top - bottom);
    }

    /// <summary>Scrolls the content by <paramref name="delta"/> (panel space) while the clip rectangle stays put.</summary>
    internal void MoveContent(Vector3 delta)
    {
        Transform t = transform;
        Vector3 p = t.localPosition;
        Vector3 s = t.localScale;
        t.localPosition = new Vector3(p.x + delta.x * s.x, p.y + delta.y * s.y, p.z);
        mClipOffset = new Vector2(mClipOffset.x - delta.x, mClipOffset.y - delta.y);
    }
}
