/// <summary>
/// State of an alliance gift (PBAllianceGift.state): waiting to be opened or opened.
/// </summary>
public enum AllianceGiftState
{
    INIT = 0,
}
