/// <summary>
/// A main (empire) quest of the player: its EmpireQuest table id and state.
/// </summary>
public class EmpireQuest
{
    public int id;
    public EmpireQuestState state;
}
