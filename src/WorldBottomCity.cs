using UnityEngine;

/// <summary>
/// The bottom bar of the main screen: the recommended quest (shown in the city only), the map
/// coordinates (shown on the world map only), and on the alliance button the count of alliance
/// invitations waiting for a player who has no alliance. A tab turns its collider off when it
/// opens its panel; once no panel is open the tabs take clicks again.
/// </summary>
public class WorldBottomCity : MonoBehaviour
{
    public static WorldBottomCity Instance;

    public GameObject QuestView;
    public GameObject WorldPosition;
    public UILabel WorldPositionLab;
    public GameObject AllianceRedDot;
    public UILabel AllianceCountLab;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.WorldMianRadioBtnStateEvt += OnPanelCount;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.WorldMianRadioBtnStateEvt -= OnPanelCount;
    }

    private void OnPanelCount(int count)
    {
        if (count > 0)
        {
            return;
        }
        foreach (TabBarController tab in GetComponentsInChildren<TabBarController>(true))
        {
            tab.GetComponent<BoxCollider>().enabled = true;
        }
        foreach (AllianceUI tab in GetComponentsInChildren<AllianceUI>(true))
        {
            tab.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void AjustQuestView(bool show)
    {
        QuestView.SetActive(show);
    }

    /// <summary>
    /// The coordinates of the map's middle, as the player reads them.
    /// </summary>
    public void SetWorldPosition(int x, int y)
    {
        WorldPositionLab.text = "X:" + x + " Y:" + y;
    }

    public void SetWorldPositionState(bool show)
    {
        WorldPosition.SetActive(show);
    }

    /// <summary>
    /// Shows the invitations waiting; the dot goes while the player is in an alliance or none wait.
    /// </summary>
    public void AllianceNoMySendCount()
    {
        int count = Game.AlliancesMgr.AllianceState ? 0 : Game.AlliancesMgr.MySentInviteCount;
        AllianceRedDot.SetActive(count > 0);
        AllianceCountLab.text = count.ToString();
    }
}
