// Stand-in for the game's login and game server: the account screen's question whether the account is bound.
using net_pb;

namespace GameServer
{
    public static class Binding
    {
        /// <summary>Answers with the logged-in account's bind state (0 a device account, 1 bound).</summary>
        public static void BindInfo(Connection c, C2SGetBindInfo msg)
        {
            c.Send(new S2CBindInfo { is_bind = c.account.is_bind });
        }
    }
}
