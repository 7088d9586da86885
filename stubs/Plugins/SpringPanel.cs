// Stand-in for the NGUI widget kit: SpringPanel, glides a scrolled panel to a position over a few frames.
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    /// <summary>The local position the panel glides to.</summary>
    public Vector3 target;
    /// <summary>How quickly it gets there: each second it covers all but e^-strength of the way left.</summary>
    public float strength = 10f;
    public OnFinished onFinished;

    /// <summary>Starts (or redirects) the glide of <paramref name="go"/>'s panel to <paramref name="pos"/>.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        float f = 1f - (float)Math.Exp(-strength * Time.deltaTime);
        Vector3 after = new Vector3(before.x + (target.x - before.x) * f, before.y + (target.y - before.y) * f,
            before.z + (target.z - before.z) * f);
        float dx = target.x - after.x, dy = target.y - after.y, dz = target.z - after.z;
        bool arrived = dx * dx + dy * dy + dz * dz < 0.0001f;
        if (arrived)
        {
            after = target;
        }
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            // The content moves; the clip area stays where it is.
            Vector3 s = t.localScale;
            panel.MoveContent(new Vector3(
                s.x != 0f ? (after.x - before.x) / s.x : 0f,
                s.y != 0f ? (after.y - before.y) / s.y : 0f, 0f));
        }
        else
        {
            t.localPosition = after;
        }
        if (arrived)
        {
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}
