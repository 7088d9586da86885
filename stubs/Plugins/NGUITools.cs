// Stand-in for the NGUI widget kit: NGUITools, the static helpers for children, cameras and panels.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of <paramref name="prefab"/> under <paramref name="parent"/>, at zero local position,
    /// unit scale and on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = parent != null
            ? (GameObject)Object.Instantiate(prefab, parent.transform)
            : (GameObject)Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>A new empty child of <paramref name="parent"/> that carries a <typeparamref name="T"/>.</summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go.AddComponent<T>();
    }

    /// <summary>Destroys every child of <paramref name="t"/>; they leave the parent at once, and with
    /// <paramref name="immediate"/> they are destroyed at once too.</summary>
    public static void ClearChildren(Transform t, bool immediate = false)
    {
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (immediate)
            {
                Object.DestroyImmediate(child);
            }
            else
            {
                child.transform.parent = null;
                Object.Destroy(child);
            }
        }
    }

    /// <summary>Tells the widgets and panels under <paramref name="go"/> that it moved to another parent (panel):
    /// each reads its anchor targets again.</summary>
    public static void ChangedPanel(GameObject go)
    {
        foreach (UIRect rect in go.GetComponentsInChildren<UIRect>(true))
        {
            rect.ParentChanged();
        }
    }

    /// <summary>The active camera drawing <paramref name="layer"/>: one on that layer, else one whose culling
    /// mask holds it; null when there is none.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        Camera[] cameras = Camera.allCameras;
        foreach (Camera cam in cameras)
        {
            if (cam.gameObject.layer == layer)
            {
                return cam;
            }
        }
        foreach (Camera cam in cameras)
        {
            if ((cam.cullingMask & (1 << layer)) != 0)
            {
                return cam;
            }
        }
        return null;
    }

    /// <summary>The box collider under <paramref name="go"/> (itself included) that a touch reaches first: the one
    /// whose widget has the greatest depth, the deeper object on a tie; null when there is none.</summary>
    public static BoxCollider GetMaxDepthBox(GameObject go)
    {
        BoxCollider best = null;
        int bestDepth = int.MinValue;
        foreach (BoxCollider box in go.GetComponentsInChildren<BoxCollider>())
        {
            UIWidget w = box.GetComponent<UIWidget>();
            int depth = w != null ? w.depth : 0;
            if (best == null || depth >= bestDepth)
            {
                best = box;
                bestDepth = depth;
            }
        }
        return best;
    }

    /// <summary>A point given in the local space of <paramref name="t"/>, in the local space of
    /// <paramref name="ancestor"/> (world space when it is null).</summary>
    internal static Vector3 ToAncestor(Transform t, Transform ancestor, Vector3 p)
    {
        Vector3 world = t != null ? t.TransformPoint(p) : p;
        return ancestor != null ? ancestor.InverseTransformPoint(world) : world;
    }

    /// <summary>A world point in the local space of <paramref name="t"/> (world space when t is null).</summary>
    internal static Vector3 FromWorld(Transform t, Vector3 world)
    {
        return t != null ? t.InverseTransformPoint(world) : world;
    }

    /// <summary>The rectangle (left, bottom, right, top) covering the active widgets under <paramref name="content"/>,
    /// in the local space of <paramref name="relativeTo"/>; false when there is no widget.</summary>
    internal static bool WidgetBounds(Transform relativeTo, Transform content, bool includeSelf,
        out float left, out float bottom, out float right, out float top)
    {
        left = bottom = float.MaxValue;
        right = top = float.MinValue;
        bool any = false;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled || (!includeSelf && w.transform == content))
            {
                continue;
            }
            w.GetLocalCorners(out float x0, out float y0, out float x1, out float y1);
            Vector3 a = ToAncestor(w.transform, relativeTo, new Vector3(x0, y0, 0f));
            Vector3 b = ToAncestor(w.transform, relativeTo, new Vector3(x1, y1, 0f));
            left = System.Math.Min(left, System.Math.Min(a.x, b.x));
            right = System.Math.Max(right, System.Math.Max(a.x, b.x));
            bottom = System.Math.Min(bottom, System.Math.Min(a.y, b.y));
            top = System.Math.Max(top, System.Math.Max(a.y, b.y));
            any = true;
        }
        if (!any)
        {
            left = bottom = right = top = 0f;
        }
        return any;
    }

    /// <summary>The nearest panel at or above <paramref name="t"/>, or null.</summary>
    internal static UIPanel FindPanel(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            UIPanel p = t.GetComponent<UIPanel>();
            if (p != null)
            {
                return p;
            }
        }
        return null;
    }
}
