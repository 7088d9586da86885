/// <summary>
/// Effect kinds of the ResourceAdd table: the building type whose effect is drawn.
/// </summary>
public enum EReFunctionType
{

}
