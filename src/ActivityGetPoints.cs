/*
 * Shows one source of points: the getway text in Des, and the point count in PointNum, formatted
 * by GameCoinUtil.ToQianFenHaoString.
 */
using UnityEngine;

public class ActivityGetPoints : MonoBehaviour
{
    public UILabel Des;

    public UILabel PointNum;


    void Start()
    {

    }
    void Update()
    {

    }
    public void InitGetPoint(int point, string getway)
    {
        Des.text = getway;
        PointNum.text = GameCoinUtil.ToQianFenHaoString(point);
    }
}
