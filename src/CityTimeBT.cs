using UnityEngine;

/// <summary>
/// The city queue column: one button per group (build, making, research, tasks) and the panel
/// each one opens.
/// </summary>
public class CityTimeBT : MonoBehaviour
{
    public CityTimeBtn[] cityTimeBtn;
    public GameObject[] Panels;

    private Vector3[] homes;

    void Awake()
    {
        homes = new Vector3[cityTimeBtn.Length];
        for (int i = 0; i < cityTimeBtn.Length; i++)
        {
            homes[i] = cityTimeBtn[i].transform.localPosition;
        }
    }

    /// <summary>
    /// A click on a group's button (its UIButtonMessage passes the button): that group's panel
    /// opens and the others close; a click on the button of the open panel closes it.
    /// </summary>
    public void ClickBtn(GameObject btn)
    {
        for (int i = 0; i < cityTimeBtn.Length; i++)
        {
            if (cityTimeBtn[i].gameObject == btn)
            {
                bool open = !Panels[i].activeSelf;
                QueueTimeUI.Instance.AllClose();
                Panels[i].SetActive(open);
                QueuePanelClose close = Panels[i].GetComponentInChildren<QueuePanelClose>();
                if (close != null)
                {
                    close.Set(i, cityTimeBtn[i]);
                }
            }
        }
    }

    /// <summary>
    /// Puts every button back where it started.
    /// </summary>
    public void AllResetBtPostion()
    {
        for (int i = 0; i < cityTimeBtn.Length; i++)
        {
            cityTimeBtn[i].transform.localPosition = homes[i];
        }
    }

    /// <summary>
    /// Closes every open group panel.
    /// </summary>
    public void AllResetPostion()
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(false);
        }
    }
}
