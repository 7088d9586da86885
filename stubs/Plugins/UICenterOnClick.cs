// Stand-in for the NGUI widget kit: UICenterOnClick, a click on the object centres it in the UICenterOnChild above it.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
    void OnClick()
    {
        Transform t = transform.parent;
        while (t != null)
        {
            UICenterOnChild center = t.GetComponent<UICenterOnChild>();
            if (center != null)
            {
                center.CenterOn(transform);
                return;
            }
            t = t.parent;
        }
    }
}
