/// <summary>
/// VIP limit ids (VIPLimit table).
/// </summary>
public enum VIPEnum
{
    FREE_TIME = 1,
}
