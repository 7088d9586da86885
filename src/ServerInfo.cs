/*
 * Holds one server entry's id and shows its name. The marker sprite shows only when roleId is
 * non-zero; this method does not set roleId, so its value before the call decides the marker.
 */
using UnityEngine;
using GameMessage.Private;
using LuaInterface;

public class ServerInfo : MonoBehaviour
{
    [HideInInspector]
    public int serverId;
    public long roleId;
    public UILabel serverNameLab;
    public GameObject BiaoShiSpr;
    int is_recommend;
    public void InitServerInfo_bw(net_pb.PBServerInfo serverInfo)
    {
        serverId = serverInfo.server_id;
        serverNameLab.text = serverInfo.server_name;
        is_recommend = serverInfo.is_recommend;
        if (roleId == 0)
        {
            BiaoShiSpr.gameObject.SetActive(false);
        }
        else
        {
            BiaoShiSpr.gameObject.SetActive(true);
        }
    }
}
