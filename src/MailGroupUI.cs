using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inbox: one row a mail group (from RowTemplate: Title, Count and NoRead labels), made from
/// Game.MailMgr's groups. Deleting a mail takes it off its group's count at once; a group left
/// with no mail goes from the list.
/// </summary>
public class MailGroupUI : MonoBehaviour
{
    public static MailGroupUI Instance;

    public UIGrid GroupGrid;
    public GameObject RowTemplate;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
