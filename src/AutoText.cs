using UnityEngine;

/// <summary>
/// Keeps a label on a text id: the label shows that text again whenever the language changes.
/// </summary>
public class AutoText : MonoBehaviour
{
    public int index;

    private UILabel label;

    void OnEnable()
    {
        label = GetComponent<UILabel>();
        Singleton<Game>.Instance.ChangeLanguageEvt += Refresh;
        Refresh();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= Refresh;
    }

    private void Refresh()
    {
        if (label != null && index != 0)
        {
            label.text = ExlDataMgr.GetText(index);
        }
    }
}
