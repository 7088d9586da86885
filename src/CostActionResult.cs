/// <summary>
/// Result codes of a paid action; the number is the message id that MessageTotalMgr shows.
/// </summary>
public enum CostActionResult
{
    ACTION_RESULT_GOLD_NOT_ENOUGH = -10100,
}
