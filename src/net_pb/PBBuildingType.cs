namespace net_pb
{
    /// <summary>
    /// Building types as the server numbers them (S2CBuildingInfo.type, the Building table's ids):
    /// 1 the base, 2 the dock, 3 the dock's artillery, 4 the radar; 9 the factory that forges planes.
    /// </summary>
    public enum PBBuildingType
    {
        BUILD_STOREHOUSE = 5,
        BUILD_SCIENCE = 6,
        BUILD_BARRACK = 7,
        BUILD_FACTORY = 9,
        BUILD_NUCLEAR = 10,
        BUILD_OILRIG = 11,
        BUILD_POWERPLANT = 12,
        BUILD_BB_SHIPYARD = 31,
        BUILD_AIRCRAFT_SHIPYARD = 32,
        BUILD_DD_SHIPYARD = 33,
    }
}
