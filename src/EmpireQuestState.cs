/// <summary>
/// State of a main (empire) quest.
/// </summary>
public enum EmpireQuestState
{
    Common = 0,
    Finished = 1,
}
