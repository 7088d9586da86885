// Stand-in for the NGUI widget kit: UITable, lays its children out in rows and columns sized by their widgets.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Sorting
    {
        None,
        Alphabetic,
    }

    public enum Direction
    {
        Down,
        Up,
    }

    /// <summary>Children in a row; 0 = one row.</summary>
    public int columns;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public bool hideInactive = true;
    /// <summary>Space kept around each child.</summary>
    public Vector2 padding;
    /// <summary>Set to lay the children out on the next frame.</summary>
    public bool repositionNow;

    bool mRepositionLate;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    void LateUpdate()
    {
        if (mRepositionLate)
        {
            Reposition();
        }
    }

    /// <summary>Lays the children out at the end of this frame, once everything added this frame is in place.</summary>
    public void RepositionLate()
    {
        mRepositionLate = true;
    }

    internal bool repositionPending
    {
        get { return mRepositionLate || repositionNow; }
    }

    /// <summary>Places the (active) children in rows and columns; each column is as wide and each row as
    /// tall as its largest child's widgets, plus padding.</summary>
    public void Reposition()
    {
        repositionNow = false;
        mRepositionLate = false;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                children.Add(t);
            }
        }
        if (sorting == Sorting.Alphabetic)
        {
            children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        int count = children.Count;
        int cols = columns > 0 ? columns : Math.Max(count, 1);
        int rows = (count + cols - 1) / cols;
        float[] l = new float[count], b = new float[count], r = new float[count], t2 = new float[count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[Math.Max(rows, 1)];
        for (int i = 0; i < count; i++)
        {
            NGUITools.WidgetBounds(children[i], children[i], true, out l[i], out b[i], out r[i], out t2[i]);
            Vector3 s = children[i].localScale;
            l[i] *= s.x; r[i] *= s.x; b[i] *= s.y; t2[i] *= s.y;
            colWidth[i % cols] = Math.Max(colWidth[i % cols], r[i] - l[i]);
            rowHeight[i / cols] = Math.Max(rowHeight[i / cols], t2[i] - b[i]);
        }
        for (int i = 0; i < count; i++)
        {
            int col = i % cols, row = i / cols;
            float x = padding.x;
            for (int c = 0; c < col; c++)
            {
                x += colWidth[c] + padding.x * 2f;
            }
            float y = padding.y;
            for (int rr = 0; rr < row; rr++)
            {
                y += rowHeight[rr] + padding.y * 2f;
            }
            Transform t = children[i];
            float z = t.localPosition.z;
            float py = direction == Direction.Down ? -y - t2[i] : y - b[i];
            t.localPosition = new Vector3(x - l[i], py, z);
        }
    }
}
