/*
 * Holds a title label and a count label and fills them from two strings through Init, skipping any
 * label that is not assigned.
 */
using UnityEngine;
using net_pb;

public class ActivityGetWayList : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel CountLabel;
    // Use this for initialization
    void Start()
    {

    }
    public void Init(string title, string count)
    {
        if (TitleLabel != null)
        {
            TitleLabel.text = title;
        }

        if (CountLabel != null)
        {
            CountLabel.text = count;
        }
    }
}
