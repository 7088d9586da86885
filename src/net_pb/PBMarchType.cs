namespace net_pb
{
    /// <summary>
    /// The kind of a march (PBMarchInfo.marchType); 9 carries wounded ships home.
    /// </summary>
    public enum PBMarchType
    {
        MARCH_TYPE_ATTACK = 1,
        MARCH_TYPE_COLLECTION = 2,
        MARCH_TYPE_BACK = 3,
        MARCH_TYPE_MONSTER = 4,
        MARCH_TYPE_EXPORE = 5,
        MARCH_TYPE_CRYSTAL = 6,
        MARCH_TYPE_LOOT_RESOURCE = 7,
        MARCH_TYPE_LOOT_MONSTER = 8,
        MARCH_TYPE_GACHA_MARCH = 10,
        EXPLORE = 5, // the same march as MARCH_TYPE_EXPORE
        SCOUT = 11,
        FORTRESS = 12, // a garrison in a fortress
        ULGRARDEFENCECENTER = 13,
        GAMING_DEFEND = 14,
        IMMORTAL_BOX = 15,
        RALLY_ATTACK = 16,
        RALLY_REDEEM = 17,
    }
}
