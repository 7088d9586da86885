/*
 * Keeps the block list display in step with the friend manager. Init builds one row per entry in
 * FriendMgr.BlockList. While the component is enabled, the FriendBlockAdd and FriendBlockDelete
 * events add or destroy rows, tracked in BlocksList by roleId. The prefab is loaded in Awake, so
 * it is ready before Init or AddBlock instantiates it.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChatBlockManage : MonoBehaviour {
    public GameObject ListPatent;
    public UIScrollView ParentParent;
    public GameObject NoPlayerTipLab;
    GameObject ChatBlockListPrefab;
    /// <summary>
    /// Maps a blocked player's roleId to that player's row object.
    /// </summary>
    Dictionary<long, GameObject> BlocksList = new Dictionary<long, GameObject>();
    // Use this for initialization
    void Awake()
    {
        ChatBlockListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Chat/ChatBlockList", false, true, true);
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.FriendBlockAdd += AddBlock;
        Singleton<Game>.Instance.FriendBlockDelete += DeleteBlock;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.FriendBlockAdd -= AddBlock;
        Singleton<Game>.Instance.FriendBlockDelete -= DeleteBlock;
    }

    void Start () 
    {
	  
	}

    void AddBlock(net_pb.S2CFriendBlock friend)
    {
        GameObject Obj = NGUITools.AddChild(ListPatent, ChatBlockListPrefab);
        // Dictionary.Add throws ArgumentException if the roleId is already present, for instance
        // when the same player arrives through both Init and AddBlock.
        BlocksList.Add(friend.roleId,Obj);
        UIDragScrollView Drag = Obj.GetComponent<UIDragScrollView>();
        Drag.scrollView = ParentParent;
        ChatBlockList myList = Obj.GetComponent<ChatBlockList>();
        myList.Init(friend);
        ListPatent.GetComponent<UITable>().Reposition();
        ParentParent.RepositionLate();
        NoPlayerTipLab.SetActive(false);
    }
    void DeleteBlock(long info)
    {
        // Closes the loading indicator opened by the unblock request.
        LittleLoading.Close();
        if (BlocksList.ContainsKey(info))
        {
            Destroy(BlocksList[info]);
            BlocksList.Remove(info);
        }
        ListPatent.GetComponent<UITable>().Reposition();
        ParentParent.RepositionLate();

        // The empty tip follows the manager's BlockList count, not the number of rows in
        // BlocksList.
        if (Game.FriendMgr.BlockList.Count == 0)
        {
            NoPlayerTipLab.SetActive(true);
        }
    }


    public void Init()
    {
        if (Game.FriendMgr.BlockList.Count == 0)
        {
            NoPlayerTipLab.SetActive(true);
        }
        else
        {
            NoPlayerTipLab.SetActive(false);
        }

        foreach (net_pb.S2CFriendBlock friend in Game.FriendMgr.BlockList)
        {
            GameObject Obj = NGUITools.AddChild(ListPatent, ChatBlockListPrefab);
            BlocksList.Add(friend.roleId, Obj);
            ChatBlockList myList = Obj.GetComponent<ChatBlockList>();
            myList.Init(friend);
        }
        ListPatent.GetComponent<UITable>().Reposition();
        ParentParent.RepositionLate();
    }
}
