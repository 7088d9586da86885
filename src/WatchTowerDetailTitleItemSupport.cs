/*
 * Holds three label references for the support title row of the watch-tower detail view.
 */
using UnityEngine;

public class WatchTowerDetailTitleItemSupport : MonoBehaviour {

    public UILabel URANIUM;
    public UILabel ELECTRIC;
    public UILabel OIL;
}
