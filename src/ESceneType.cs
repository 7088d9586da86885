/// <summary>
/// The scene the player is in: the city scene (with the world map).
/// </summary>
public enum ESceneType
{
    ECity = 0,
}
