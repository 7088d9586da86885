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
}
