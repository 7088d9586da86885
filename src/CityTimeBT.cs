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
