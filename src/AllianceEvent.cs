using UnityEngine;

/// <summary>
/// The event list of the alliance's main screen, with the count of events not read yet.
/// </summary>
public class AllianceEvent : MonoBehaviour
{
    public static AllianceEvent Instance;

    public UILabel NoReadNumLabel;

    /// <summary>
    /// The alliance whose events show, and the main screen that opened the list.
    /// </summary>
    public long AllianceId;
    public MonoBehaviour Opener;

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

    /// <summary>
    /// Opens the list for the alliance; its events are all read now.
    /// </summary>
    public void InitC2SGetCommrnList(long allianceId, MonoBehaviour opener)
    {
        AllianceId = allianceId;
        Opener = opener;
        NoReadNumLabel.text = Game.AlliancesMgr.EventMsgNoReadCount.ToString();
        NoReadNumLabel.gameObject.SetActive(Game.AlliancesMgr.EventMsgNoReadCount > 0);
    }
}
