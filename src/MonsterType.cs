/// <summary>
/// Item ids of the curse items that a monster lays on a march.
/// </summary>
public enum MonsterType
{
    TYPE_SILENCE = 90001,
    TYPE_BLOOD = 90002,
    TYPE_BLIND = 90003,
    TYPE_NUMB = 90004,
}
