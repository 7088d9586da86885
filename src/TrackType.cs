/// <summary>
/// What GameSendMsg.C2SAddTrackingPosRoleId tracks.
/// </summary>
public enum TrackType
{
    TT_POSITION = 1,
}
