/// <summary>
/// Shared constants.
/// </summary>
public class Consts
{
    /// <summary>
    /// Seconds the loading overlay waits for a server answer at most.
    /// </summary>
    public const float c_LittleLoadingTime = 10f;

    /// <summary>
    /// The table text that stands for "no text".
    /// </summary>
    public const string CharNum0 = "0";

    /// <summary>
    /// The target description an item window shows when the caller gives none.
    /// </summary>
    public const string mConst_Target_Text = "";
}
