// Stand-in for the NGUI widget kit: UIScrollView, moves the content of a clipped panel within the clip area.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public Movement movement = Movement.Horizontal;

    bool mRepositionLate;

    internal bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
    }

    /// <summary>True when the content is taller than the clip area.</summary>
    public bool shouldMoveVertically
    {
        get
        {
            UIPanel p = panel;
            if (p == null || !p.hasClipping)
            {
                return false;
            }
            GetContent(p, out float l, out float b, out float r, out float t);
            return t - b > p.baseClipRegion.w;
        }
    }

    UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    /// <summary>Scrolls back to the start: the content's top-left corner at the clip area's top-left corner.</summary>
    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    /// <summary>Scrolls to a point of the content: x 0 = left edge, 1 = right edge; y 0 = top, 1 = bottom.
    /// Only the axes the scroll view moves along change.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null || !p.hasClipping)
        {
            return;
        }
        GetContent(p, out float l, out float b, out float r, out float t);
        p.GetSides(out float cl, out float cb, out float cr, out float ct);
        float w = cr - cl, h = ct - cb;
        float dx = 0f, dy = 0f;
        if (canMoveHorizontally)
        {
            float left = l + (r - w - l) * x;
            dx = left - cl;
        }
        if (canMoveVertically)
        {
            float top = t - (t - b - h) * y;
            dy = top - ct;
        }
        p.MoveContent(new Vector3(-dx, -dy, 0f));
    }

    /// <summary>Moves the content back inside the clip area (at once, or by a spring over the next frames);
    /// content smaller than the area goes to its top-left. True when it had to move.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel p = panel;
        if (p == null || !p.hasClipping)
        {
            return false;
        }
        GetContent(p, out float l, out float b, out float r, out float t);
        p.GetSides(out float cl, out float cb, out float cr, out float ct);
        float dx = 0f, dy = 0f;
        if (canMoveHorizontally)
        {
            if (r - l <= cr - cl || cl < l)
            {
                dx = l - cl;
            }
            else if (cr > r)
            {
                dx = r - cr;
            }
        }
        if (canMoveVertically)
        {
            if (t - b <= ct - cb || ct > t)
            {
                dy = t - ct;
            }
            else if (cb < b)
            {
                dy = b - cb;
            }
        }
        if (dx == 0f && dy == 0f)
        {
            return false;
        }
        if (instant)
        {
            p.MoveContent(new Vector3(-dx, -dy, 0f));
        }
        else
        {
            Vector3 pos = p.transform.localPosition;
            Vector3 s = p.transform.localScale;
            SpringPanel.Begin(p.gameObject, new Vector3(pos.x - dx * s.x, pos.y - dy * s.y, pos.z), 13f);
        }
        return true;
    }

    /// <summary>Makes the clip area follow the panel's anchors again and keeps the content inside it.</summary>
    public void ResetClipping()
    {
        UIPanel p = panel;
        if (p != null)
        {
            p.ResetAnchors();
            p.UpdateAnchors();
            RestrictWithinBounds(true);
        }
    }

    /// <summary>At the end of this frame: lays out the tables and grids below that wait for it, then scrolls
    /// back to the start.</summary>
    public void RepositionLate()
    {
        mRepositionLate = true;
    }

    void LateUpdate()
    {
        if (!mRepositionLate)
        {
            return;
        }
        mRepositionLate = false;
        foreach (UITable table in GetComponentsInChildren<UITable>())
        {
            if (table.repositionPending)
            {
                table.Reposition();
            }
        }
        foreach (UIGrid grid in GetComponentsInChildren<UIGrid>())
        {
            if (grid.repositionNow)
            {
                grid.Reposition();
            }
        }
        ResetPosition();
    }

    /// <summary>The rectangle of the widgets below the scroll view, in the panel's space.</summary>
    void GetContent(UIPanel p, out float l, out float b, out float r, out float t)
    {
        NGUITools.WidgetBounds(p.transform, transform, false, out l, out b, out r, out t);
    }
}
