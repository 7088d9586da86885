using UnityEngine;

/// <summary>
/// A category header in the empire quest list: icon and name, and the widgets that only a
/// group category has (its progress count and the fold arrow). The recommended header turns
/// those off.
/// </summary>
public class QuestTypeUI : MonoBehaviour
{
    public GameObject[] GroupWidgets;

    public void setWidgetFalse()
    {
        if (GroupWidgets == null) return;
        foreach (GameObject go in GroupWidgets)
        {
            if (go != null) go.SetActive(false);
        }
    }
}
