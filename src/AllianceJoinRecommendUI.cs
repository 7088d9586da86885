/*
 * Shows the recommended alliances. Start loads the row prefab and requests the alliance list, and
 * the list event rebuilds the rows from Game.AlliancesMgr.AllianceList. Unity calls OnEnable
 * before Start, so the handlers are subscribed before the request goes out. A join-or-create event
 * opens the alliance main panel.
 */
using UnityEngine;
using Proto30;
using System;
using Random = UnityEngine.Random;

public class AllianceJoinRecommendUI : MonoBehaviour
{
    public GameObject JoinListParents;

    bool disappear;
    Vector3 angle;
    GameObject AllianceListPrefab;//联盟列表引导节点
    // Use this for initialization
    void Start()
    {
        angle = new Vector3(0, 0, 50);
        disappear = true;
        AllianceListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinRecommendList", false, true, true);
        GameSendMsg.C2SAllianceList();
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.AllicesList += GetS2CAllicesList;
        Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceJoinOrCreat;
        
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllicesList -= GetS2CAllicesList;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreat;
        
    }

	void AllianceJoinOrCreat()
	{
		LittleLoading.Close();
		WorldUIMain.Instance.OpenMainFuncUIPanel("Prefabs/Alliance/AllianceMainUI");
	}

    void GetS2CAllicesList()
    {
        // Old rows are removed first, so a repeated list event does not append duplicates.
        ClearTransform();
        LittleLoading.Close();
        foreach (net_pb.PBAlliance allianList in Game.AlliancesMgr.AllianceList)
        {
            GameObject joinList = NGUITools.AddChild(JoinListParents, AllianceListPrefab);
            AllianceJoinList AJinst = joinList.GetComponent<AllianceJoinList>();
            // Type 0 gives application buttons. Index stays at its default of 0, so every row
            // shows its background.
            AJinst.InitAllianceRecommend(allianList, 0);
        }
        // The UITable is repositioned once all rows are added.
        JoinListParents.GetComponent<UITable>().Reposition();
    }

    void ClearTransform()
    {
        if (JoinListParents.transform.childCount > 0)
        {
            NGUITools.ClearChildren(JoinListParents.transform, false);
        }
    }
}
