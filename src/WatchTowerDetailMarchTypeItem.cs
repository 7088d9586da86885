/*
 * Holds the label references for one march row in the watch-tower detail view; it has no logic of
 * its own.
 */
using UnityEngine;

public class WatchTowerDetailMarchTypeItem : MonoBehaviour
{

    public UILabel posLable;
    public UILabel xiaHuaxian;
    public UILabel marchingType;
    public UILabel attackPurp;
    public UILabel playerName;
    public UILabel ShowTime;
}
