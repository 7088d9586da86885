// Stand-in for the NGUI widget kit: UIDragScrollView, lets a drag on an item move its scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    /// <summary>The scroll view a drag moves; the nearest one above when not set.</summary>
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null)
        {
            for (Transform t = transform.parent; t != null && scrollView == null; t = t.parent)
            {
                scrollView = t.GetComponent<UIScrollView>();
            }
        }
    }
}
