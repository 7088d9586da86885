namespace net_pb
{
    /// <summary>
    /// Keys of the role's switches in Game.RoleData.
    /// </summary>
    public enum PBRoleInfoTag
    {
        ROLE_INFO_BUY_ITEM_WITHOUT_CONFIRM = 210,
    }
}
