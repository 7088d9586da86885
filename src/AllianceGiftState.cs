/// <summary>
/// State of an alliance gift (PBAllianceGift.state); INIT: not opened yet.
/// </summary>
public enum AllianceGiftState
{
    INIT = 0,
}
