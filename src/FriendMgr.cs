using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's friends, the players who invited the player, and the block list (Game.FriendMgr).
/// </summary>
public class FriendMgr
{
    public List<S2CFriendInfo> FriendList = new List<S2CFriendInfo>();
    public List<S2CFriendApply> BeiyaoqingList = new List<S2CFriendApply>();
    public List<S2CFriendBlock> BlockList = new List<S2CFriendBlock>();
    /// <summary>The private lines with each friend, by the friend's role id, oldest first.</summary>
    public Dictionary<long, List<PBChatMessage>> FriendChatList = new Dictionary<long, List<PBChatMessage>>();
}
