using net_pb;

/// <summary>
/// Builds each request message and sends it to the server that the client is connected to.
/// </summary>
public class GameSendMsg
{
    public static void C2SCheckVersion(string version)
    {
        C2SCheckVersion msg = new C2SCheckVersion();
        msg.version = version;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Type 1 logs in by device code, type 2 by account and password.
    /// </summary>
    public static void DeviceCodeGameLogin(int type, string account, string password = "")
    {
        C2SLogin msg = new C2SLogin();
        msg.type = type;
        msg.account = account;
        msg.password = password;
        msg.devicecode = Singleton<Game>.Instance.devicecode;
        msg.device_type = Singleton<Game>.Instance.deviceType;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// The id is a role id or a server id; the login server tells them apart.
    /// </summary>
    public static void SendEnterServerId(long id)
    {
        C2SEnterServer msg = new C2SEnterServer();
        msg.id = id;
        Game.ClientNetWork.Send(msg);
    }

    public static void LoginGameAuth_bw()
    {
        C2SLoginAuth msg = new C2SLoginAuth();
        msg.account = Singleton<Game>.Instance.User_Account;
        msg.server_id = Singleton<Game>.Instance.LastLoginServerId;
        msg.role_id = Singleton<Game>.Instance.RoleId;
        msg.devicecode = Singleton<Game>.Instance.devicecode;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// An alliance operation: a PBAllianceOptType value, or the raw numbers the screens use (12
    /// dismiss, 13 leave). The target is a role id, or the gift index for a gift.
    /// </summary>
    public static void C2SAllianceOperate(int optType, long targetId, string arg1, string arg2, PBPlayerInfo player, string name, PBPoint point)
    {
        C2SAllianceOperate msg = new C2SAllianceOperate();
        msg.opt_type = optType;
        msg.target_id = targetId;
        msg.arg1 = arg1;
        msg.arg2 = arg2;
        msg.player = player;
        msg.name = name;
        msg.point = point;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SAllianceBuyItem(int itemId)
    {
        C2SAllianceBuyItem msg = new C2SAllianceBuyItem();
        msg.item_id = itemId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Sets the switch of RoleData key type to value; the server answers with the changed role
    /// data.
    /// </summary>
    public static void C2SPushNotification(int type, int value, bool notify)
    {
        C2SPushNotification msg = new C2SPushNotification();
        msg.type = type;
        msg.value = value;
        msg.notify = notify;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SItemUSe(int itemId, int num)
    {
        C2SItemUse msg = new C2SItemUse();
        msg.item_id = itemId;
        msg.num = num;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SItemBuy(int itemId)
    {
        C2SItemBuy msg = new C2SItemBuy();
        msg.item_id = itemId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// A pirate fleet from (x, y) to (targetX, targetY) moved on to phase type.
    /// </summary>
    public static void C2SPointAndType(int x, int y, int targetX, int targetY, long startTime, int attackLevel, int num, int type)
    {
        C2SPointAndType msg = new C2SPointAndType();
        msg.x = x;
        msg.y = y;
        msg.target_x = targetX;
        msg.target_y = targetY;
        msg.start_time = startTime;
        msg.attack_level = attackLevel;
        msg.num = num;
        msg.type = type;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SPirateWantedUpdate(int formationId, int pirateId)
    {
        C2SPirateWantedUpdate msg = new C2SPirateWantedUpdate();
        msg.formation_id = formationId;
        msg.pirate_id = pirateId;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SSETMARCHICON(string marchId, string icon)
    {
        C2SSetMarchIcon msg = new C2SSetMarchIcon();
        msg.march_id = marchId;
        msg.icon = icon;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SWoundCutDownTimeEnd()
    {
        Game.ClientNetWork.Send(new C2SWoundCutDownTimeEnd());
    }

    /// <summary>
    /// Asks for the player's wonder score; the answer raises S2CWONDER_SEE_SCORE_Event.
    /// </summary>
    public static void C2S_WONDER_SEE_SCORE()
    {
        Game.ClientNetWork.Send(new C2SWonderSeeScore());
    }
}
