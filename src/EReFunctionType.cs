/// <summary>
/// Building types as the Resources table names them (its Type column): the building whose look a
/// row is. The values are the BuildingType ids.
/// </summary>
public enum EReFunctionType
{

}
