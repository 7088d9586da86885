namespace net_pb
{
    /// <summary>
    /// The message id carried in each frame. A member's name is the name of its message class, so
    /// Frame finds the class from the id and the id from the class.
    /// </summary>
    public enum MsgId
    {
        C2SCheckVersion = 1,
        S2CCheckVersion = 2,
        C2SLogin = 3,
        S2CLogin = 4,
        C2SEnterServer = 5,
        S2CEnterServer = 6,
        C2SLoginAuth = 7,
        S2CEnterGame = 8,
        C2SServerTime = 9,
        S2CServerTime = 10,
        C2SLoginOut = 11,
        C2SAllianceOperate = 12,
        C2SAllianceBuyItem = 13,
        C2SPushNotification = 14,
        S2CRoleData = 15,
        C2SItemUse = 16,
        C2SItemBuy = 17,
        S2CItemUpdate = 18,
        S2CItemBuy = 19,
        C2SPointAndType = 20,
        C2SPirateWantedUpdate = 21,
        C2SSetMarchIcon = 22,
        C2SWoundCutDownTimeEnd = 23,
        S2CTroop = 24,
        C2SWonderSeeScore = 25,
        S2CWonderSeeScore = 26,
        S2CRoleInfo = 27,
        S2CFightResult = 28,
    }
}
