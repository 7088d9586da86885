/// <summary>
/// A main (empire) quest of the player: its EmpireQuest table id and state. A value, since
/// AjustQuest sets the id on a field that it never assigns.
/// </summary>
public struct EmpireQuest
{
    public int id;
    public EmpireQuestState state;
}
