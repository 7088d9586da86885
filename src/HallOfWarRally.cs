using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The rally detail of the war hall: one rally march, its time left and the fleets that joined it.
/// </summary>
public class HallOfWarRally : MonoBehaviour
{
    public PBMarchInfo Rally;
    public int Index;
    public float LeftTime;
    public List<PBMarchTroops> Troops = new List<PBMarchTroops>();

    public void InitRallyInfo(PBMarchInfo rally, int index, float leftTime, List<PBMarchTroops> troops)
    {
        Rally = rally;
        Index = index;
        LeftTime = leftTime;
        Troops = troops;
    }
}
