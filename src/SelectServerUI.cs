/*
 * Builds the server selection list from the Game singleton's server list, using the ServerList
 * prefab loaded in Start, so Start must run before InitServerList. Each entry's button message
 * targets this object. OnClickServer then stores the chosen server id and asks the login UI to
 * enter the game. The recently landed server also gets a second copy placed above the grid.
 */
using UnityEngine;
using GameMessage.Private;
using LuaInterface;
public class SelectServerUI : MonoBehaviour
{
    public GameObject CreatServerParent;
    public UIRect KeepPanel;
    public UITexture BgSpr;
    public LoginUI LoginPanelUI;
    GameObject ServerInfoCompayPerfab;

    void Start()
    {
        GameObject ServerListPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/LoginPrefab/ServerList", false, true, true);
        ServerInfoCompayPerfab = ServerListPerfab;
    }
    /// <summary>
    /// Init the server list.初始化服务器列表
    /// </summary>
    public void InitServerList()
    {
        int i = 0;

        foreach (net_pb.PBServerInfo item in Singleton<Game>.Instance.ServerList)
        {
            i++;
            GameObject _goFightServerListPos = NGUITools.AddChild(CreatServerParent, ServerInfoCompayPerfab);
            _goFightServerListPos.name = "Server" + item.server_id;
            UIButtonMessage _btnMessage = _goFightServerListPos.GetComponent<UIButtonMessage>();
            _btnMessage.target = gameObject;
            ServerInfo _ServerInfo = _goFightServerListPos.GetComponent<ServerInfo>();
            _ServerInfo.InitServerInfo_bw(item);
            // Entries fill two columns 250 apart, with rows 75 apart: i=1 sits at (-125,-156), i=2
            // at (125,-156), i=3 at (-125,-231) and i=4 at (125,-231).
            if (i % 2 == 0)
            {
                _goFightServerListPos.transform.localPosition = new Vector3(125, -156 - 75 * (i / 2 - 1), 0f);
            }
            else
            {
                _goFightServerListPos.transform.localPosition = new Vector3(-125, -156 - 75 * (i / 2), 0f);
            }
            // The background's bottom anchor moves to each new entry, so after the loop it rests
            // on the last one.
            BgSpr.bottomAnchor.target = _goFightServerListPos.transform;
            BgSpr.ResetAnchors();
            BgSpr.UpdateAnchors();
            // The copy is parented to this object, not the grid, at (-125, 50). An unset key reads
            // as 0.
            if (item.server_id == PlayerPrefs.GetInt("RecentlyLandedServer"))
            {
                GameObject _goFightServerList = NGUITools.AddChild(gameObject, ServerInfoCompayPerfab);
                UIButtonMessage _btnMessage1 = _goFightServerList.GetComponent<UIButtonMessage>();
                _btnMessage1.target = gameObject;
                ServerInfo _ServerInfo1 = _goFightServerList.GetComponent<ServerInfo>();
                _ServerInfo1.InitServerInfo_bw(item);
                _goFightServerList.transform.localPosition = new Vector3(-125, 50f, 0f);
            }
        }
    }


    public void OnClickServer(GameObject serverInfo)
    {
        ServerInfo currentServerInfo = serverInfo.GetComponent<ServerInfo>();
        Singleton<Game>.Instance._ServerID = currentServerInfo.serverId;

        LoginPanelUI.OnClickEnterGame();
    }
}
