// Stand-in for the NGUI widget kit: UIWidget, a sized, coloured, depth-sorted rectangle.
using System;
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    [SerializeField] protected Color mColor = new Color(1f, 1f, 1f, 1f);
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        // Values below zero clamp to zero in this stub, whereas NGUI clamps width to minWidth, two
        // by default, and height likewise to minHeight.
        set { mWidth = Math.Max(value, 0); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Math.Max(value, 0); }
    }

    /// <summary>The point the transform stands on; changing it keeps the widget where it is on screen.</summary>
    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value)
            {
                return;
            }
            GetSides(out float l, out float b, out float r, out float t);
            mPivot = value;
            SetSides(l, b, r, t);
        }
    }

    /// <summary>The size in the widget's own space.</summary>
    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    /// <summary>The centre of the widget in world space.</summary>
    public Vector3 worldCenter
    {
        get
        {
            GetLocalCorners(out float x0, out float y0, out float x1, out float y1);
            return NGUITools.ToAncestor(transform, null, new Vector3((x0 + x1) * 0.5f, (y0 + y1) * 0.5f, 0f));
        }
    }

    /// <summary>Whole-pixel position and unit scale (keeping a mirrored axis mirrored).</summary>
    public virtual void MakePixelPerfect()
    {
        Transform t = transform;
        Vector3 p = t.localPosition;
        t.localPosition = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), p.z);
        Vector3 s = t.localScale;
        t.localScale = new Vector3(s.x < 0f ? -1f : 1f, s.y < 0f ? -1f : 1f, 1f);
    }

    /// <summary>The pivot as fractions of the size: (0,0) bottom-left, (1,1) top-right.</summary>
    internal void PivotOffset(out float px, out float py)
    {
        int i = (int)mPivot;
        px = (i % 3) * 0.5f;
        py = 1f - (i / 3) * 0.5f;
    }

    /// <summary>The corners (left, bottom, right, top) in the widget's own space.</summary>
    internal void GetLocalCorners(out float x0, out float y0, out float x1, out float y1)
    {
        PivotOffset(out float px, out float py);
        x0 = -px * mWidth;
        y0 = -py * mHeight;
        x1 = x0 + mWidth;
        y1 = y0 + mHeight;
    }

    internal override Transform SideSpace
    {
        get { return transform.parent; }
    }

    internal override void GetSides(out float left, out float bottom, out float right, out float top)
    {
        GetLocalCorners(out float x0, out float y0, out float x1, out float y1);
        Vector3 p = transform.localPosition;
        Vector3 s = transform.localScale;
        left = p.x + x0 * s.x;
        right = p.x + x1 * s.x;
        bottom = p.y + y0 * s.y;
        top = p.y + y1 * s.y;
    }

    internal override void SetSides(float left, float bottom, float right, float top)
    {
        Vector3 s = transform.localScale;
        float sx = s.x != 0f ? s.x : 1f, sy = s.y != 0f ? s.y : 1f;
        width = (int)Math.Round((right - left) / sx);
        height = (int)Math.Round((top - bottom) / sy);
        PivotOffset(out float px, out float py);
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(left + px * mWidth * sx, bottom + py * mHeight * sy, p.z);
    }
}
