// Stand-in for the NGUI widget kit: UIWrapContent, an endless list whose children wrap around the clip area.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    /// <summary>The distance between two children along the scroll direction.</summary>
    public int itemSize = 100;

    /// <summary>Orders the children by where they are along the scroll direction and lines them up
    /// <see cref="itemSize"/> apart (left to right, or top to bottom).</summary>
    public void SortBasedOnScrollMovement()
    {
        bool horizontal = IsHorizontal();
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            children.Add(transform.GetChild(i));
        }
        if (horizontal)
        {
            children.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        }
        else
        {
            children.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        }
        for (int i = 0; i < children.Count; i++)
        {
            Transform t = children[i];
            float z = t.localPosition.z;
            t.localPosition = horizontal ? new Vector3(i * itemSize, 0f, z) : new Vector3(0f, -i * itemSize, z);
        }
    }

    /// <summary>Moves each child further than half the list's length from the middle of the clip area to
    /// the other end.</summary>
    public void WrapContent()
    {
        UIPanel panel = NGUITools.FindPanel(transform.parent);
        int count = transform.childCount;
        if (panel == null || count == 0)
        {
            return;
        }
        bool horizontal = IsHorizontal();
        panel.GetSides(out float l, out float b, out float r, out float t);
        Vector3 center = NGUITools.FromWorld(transform,
            NGUITools.ToAncestor(panel.transform, null, new Vector3((l + r) * 0.5f, (b + t) * 0.5f, 0f)));
        float extents = itemSize * count * 0.5f;
        for (int i = 0; i < count; i++)
        {
            Transform child = transform.GetChild(i);
            Vector3 p = child.localPosition;
            float distance = horizontal ? p.x - center.x : p.y - center.y;
            float shift = 0f;
            if (distance < -extents)
            {
                shift = extents * 2f;
            }
            else if (distance > extents)
            {
                shift = -extents * 2f;
            }
            if (shift != 0f)
            {
                child.localPosition = horizontal ? new Vector3(p.x + shift, p.y, p.z) : new Vector3(p.x, p.y + shift, p.z);
            }
        }
    }

    bool IsHorizontal()
    {
        UIPanel panel = NGUITools.FindPanel(transform.parent);
        UIScrollView sv = panel != null ? panel.GetComponent<UIScrollView>() : null;
        return sv != null && sv.movement == UIScrollView.Movement.Horizontal;
    }
}
