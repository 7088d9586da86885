/// <summary>
/// Item box ids of the queue speed-up items.
/// </summary>
public enum Queue_Type
{
    Construction = 32,
}
